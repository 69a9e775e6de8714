// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Diagnostics;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    /// <summary>Starts the solver process of a solver task on this machine.</summary>
    public interface ICanStartSolverTask
    {
        bool AutoGetComponentSolveSettingsFromTaskContainer(SolverTask task, SolverTaskStartTag startTag);
        ComponentSolveSettingsEntity GetComponentSolveSettingsEntity(SolverTask task, SolverTaskStartTag startTag);
        void BeforeStartSolverTask(SolverTask task, SolverTaskStartTag startTag);
        ProcessStartInfo CreateProcessStartInfo(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings);
        void AfterStartSolverTask(SolverTask task, SolverTaskStartTag startTag, IOwnWorkingDirectory activeWorkingDirectory);
    }

    /// <summary>Runs the solver task in the background.</summary>
    public interface ICanStartSolverBackgroundTask : ICanStartSolverTask
    {
    }

    /// <summary>Runs the solver task through the remote solve manager; its arguments are written directly.</summary>
    public interface ICanStartSolverRsmTask : ICanStartSolverTask
    {
        bool UseDirectArgumentWriting { get; }
        void WriteArguments(SolverTask task, SolverTaskStartTag startTag, bool isComponentRsmUpdate, System.Action<string> writeArgumentFunction);
    }
}
