// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    /// <summary>A solvable data object that hears when its task's working directory is made and taken back.</summary>
    public interface ISandboxHookDataObject
    {
        void AfterCreateSandbox(SolverTask task, SolverTaskStartTag startTag, IOwnWorkingDirectory sandboxDirectory);
        void BeforeReconnectSandbox(SolverTask task, IOwnWorkingDirectory sandboxDirectory);
    }
}
