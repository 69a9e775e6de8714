// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects
{
    /// <summary>What a solver names itself as and the solver task it runs in.</summary>
    public abstract partial class SolverTaskCreator
    {
        /// <summary>Names the solver; its custom executable comes as the input data "&lt;SolverTag&gt;CustomExecutable".</summary>
        public abstract string SolverTag { get; }

        /// <summary>The solver plug-ins of the solve manager; the first one names the executable.</summary>
        public abstract IEnumerable<string> SecPluginNames { get; }

        /// <summary>The directory the solver runs in.</summary>
        public string WorkingDirectory { get; protected set; }

        protected abstract SolverTask CreateSolverTaskForForeground();

        internal SolverTask CreateForegroundTask()
        {
            SolverTask task = CreateSolverTaskForForeground();
            task.WorkingDirectory = WorkingDirectory;
            return task;
        }
    }
}
