namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.Locale;
    using Melmedex.MultiphysicsCoupling.Core.Providers.Objects.Interfaces;

    /// <summary>Reports the progress of a coupled solution on the command's progress monitor.</summary>
    internal sealed class ProgressHandler : IProgressHandlerAbortProvider
    {
        private readonly IFullContext context;

        public ProgressHandler(IFullContext context)
        {
            this.context = context;
        }

        /// <summary>The solver whose failure stopped the solution, or null.</summary>
        public string FailedSolver { get; private set; }

        public void AbortDueToError(string failedSolver)
        {
            FailedSolver = failedSolver;
            context.ProgressMonitor.TaskDetails = Message.Format("The solution was stopped because {0} failed.", failedSolver);
        }
    }
}
