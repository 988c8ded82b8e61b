// Stand-in for TextMeshPro (TMPro): a text graphic that holds its text and colour; nothing is drawn.
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = string.Empty;
    }
}
