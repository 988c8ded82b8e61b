/// <summary>
/// Groups an index, a distance and a name for one cast hit.
/// </summary>
internal struct casthit
{
    public int index;
    public float distance;
    public string name;
}
