/*
 * Names the two search modes: automatic or chosen by the user.
 */
namespace NGS.SuperLevelOptimizer
{
    public enum SearchState
    {
        Automatical,
        User,
    }
}
