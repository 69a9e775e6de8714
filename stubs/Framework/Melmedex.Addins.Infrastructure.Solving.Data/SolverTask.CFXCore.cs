// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public abstract partial class SolverTask
    {
        /// <summary>Whether the task runs without the update waiting for it.</summary>
        public bool IsAsyncSolverTask { get { return RunInBackground; } }

        /// <summary>Whether the solver is running and can be asked to stop.</summary>
        public bool IsInAValidStateToInterrupt { get { return IsRunning(); } }

        /// <summary>Whether the task's output files are polled while it runs.</summary>
        public bool IsPolling { get; private set; }

        /// <summary>Whether the task's working directory is kept in step with the project while it runs.</summary>
        public bool IsSynchronizing { get; private set; }

        /// <summary>Keeps the working directory in step with the project: here the solver runs in it, so there is nothing to copy.</summary>
        public void StartSynchronizer() { IsSynchronizing = true; }

        /// <summary>Polls the task's output files while it runs: here they are written where the project reads them.</summary>
        public void StartPollingForSpecifiedOutputFiles() { IsPolling = true; }

        /// <summary>Stops the solver; the solvable data object hears of it as an interrupt or an abort.</summary>
        public void StopBackground(IProtectedContext context, CommandCancellationStatus status)
        {
            if (status == CommandCancellationStatus.Interrupted) Solvable.OnTaskInterrupted(context, this, this);
            else Solvable.OnTaskAborted(context, this, this);
        }

        /// <summary>Runs an operation in the task's working directory (its sandbox).</summary>
        public void InvokeOperationOnSandbox(Action<string, object> operation, object tag, bool wait)
        {
            operation(WorkingDirectory, tag);
        }

        /// <summary>The solver task of the container, or null.</summary>
        public static SolverTask GetSolverTaskDataObject(DataContainerReference container, ContainerKey key)
        {
            return GetSolverTaskDataObject(CurrentContext.AsQueryContext.Project.GetContainerObject(container, key), true);
        }

        /// <summary>Removes the container's solver tasks.</summary>
        public static void RemoveSolverTaskFromContainer(DataObjectContainer container)
        {
            foreach (SolverTask task in container.GetDataObjectsByType<SolverTask>().ToList()) container.Remove(task);
        }
    }
}
