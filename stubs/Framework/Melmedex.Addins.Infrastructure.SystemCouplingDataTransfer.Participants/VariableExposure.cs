// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants
{
    /// <summary>Who may couple a variable: every user, expert users only, or the solvers alone.</summary>
    public enum VariableExposure
    {
        External,
        Expert,
        Internal
    }
}
