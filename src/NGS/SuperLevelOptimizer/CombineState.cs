/*
 * Names where combined output goes: into the scene or into a prefab.
 */
namespace NGS.SuperLevelOptimizer
{
    public enum CombineState
    {
        CombineToScene,
        CombineToPrefab
    }
}
