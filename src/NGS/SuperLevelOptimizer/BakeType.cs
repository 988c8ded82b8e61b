/*
 * Names the two bake scopes: the full scene or separate zones.
 */
namespace NGS.SuperLevelOptimizer
{
    public enum BakeType
    {
        FullScene,
        Zonal
    }
}
