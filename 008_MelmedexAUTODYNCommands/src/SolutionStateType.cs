/*
 * Names three state kinds numbered from one, so the default zero matches no member.
 */
namespace Melmedex.AUTODYN.Commands
{
    public enum SolutionStateType
    {
        eSolutionState = 1,
        eResultsState = 2,
        eRemapState = 3,
    }
}
