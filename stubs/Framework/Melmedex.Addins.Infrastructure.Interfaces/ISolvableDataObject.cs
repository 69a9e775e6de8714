// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>The data object a solver task runs for; the task reports its life to it.</summary>
    public interface ISolvableDataObject
    {
        ReconnectResults OnTaskReconnect(SolverTask task, CommandCancellationStatus interruptStatus);
        void OnTaskAbandoned(IFullContext context, SolverTask task);
        void OnTaskAborted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory);
        void OnTaskInterrupted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory);
        void OnTaskProgress(EventArgs eventArgs, SolverTask task);
        void OnSuccessfulUpdate(SolverTask task, CommandCancellationStatus interruptStatus);
    }
}
