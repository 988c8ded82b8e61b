// Stand-in for the action-camera kit (AS_*): a camera effect with nothing to render here. The game's
// own BulletActionCameraHandler follows the bullet; a preset only notes the shot.
using UnityEngine;

public class AS_Environment : MonoBehaviour
{
}

public class AS_ActionCamera : MonoBehaviour
{
    public AS_ActionPreset[] ActionPresets = new AS_ActionPreset[0];

    /// <summary>
    /// One of the presets, or null when there is none.
    /// </summary>
    public AS_ActionPreset GetPresets()
    {
        return ActionPresets.Length > 0 ? ActionPresets[Random.Range(0, ActionPresets.Length)] : null;
    }
}

public class AS_ActionPreset : MonoBehaviour
{
    public void Shoot(GameObject bullet)
    {
        Debug.Log("Action camera: shot of " + bullet.name);
    }
}
