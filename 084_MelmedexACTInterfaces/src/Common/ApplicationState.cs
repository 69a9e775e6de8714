/*
 * Names three lifecycle states: not started, started and stopped.
 */
namespace Melmedex.ACT.Interfaces.Common
{
    public enum ApplicationState
    {
        NotStarted,
        Started,
        Stopped
    }
}
