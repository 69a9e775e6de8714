// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects
{
    public abstract partial class SolverTaskCreator
    {
        /// <summary>The plug-ins that start the solver; the solver plug-ins by default.</summary>
        public virtual IEnumerable<string> SecBootstrapPluginNames { get { return SecPluginNames; } }

        public virtual bool BootstrapApplication { get { return false; } }

        public virtual bool BootstrapArguments { get { return false; } }

        protected virtual SandboxMode DefaultSandboxMode { get { return SandboxMode.None; } }

        /// <summary>Whether the task keeps data of its start (CreatePersistedTaskData) that its start tag is made from.</summary>
        protected virtual bool RequiresPersistedTaskData { get { return false; } }

        protected virtual SolverTaskSandboxInformation CreateSandboxInformation(SandboxMode sandboxMode)
        {
            return new SolverTaskSandboxInformation(sandboxMode, false, false);
        }

        protected virtual SolverTask CreateSolverTaskForBackground() { return CreateSolverTaskForForeground(); }

        protected virtual SolverTask CreateSolverTaskForRsm() { return CreateSolverTaskForForeground(); }

        protected virtual PersistedTaskData CreatePersistedTaskData(SolverTask solverTask) { return null; }

        protected virtual SolverTaskStartTag CreateStartTag(PersistedTaskData persistedTaskData, UpdateOptions updateOptions)
        {
            return new SolverTaskStartTag(updateOptions);
        }

        /// <summary>The start tag of a task: made from the data kept for it where the solver keeps some.</summary>
        internal SolverTaskStartTag CreateTaskStartTag(SolverTask task, UpdateOptions updateOptions)
        {
            if (!RequiresPersistedTaskData) return new SolverTaskStartTag(updateOptions);
            SolverTaskStartTag startTag = CreateStartTag(CreatePersistedTaskData(task), updateOptions);
            if (task.WorkingDirectory == null) task.WorkingDirectory = startTag.WorkingDirectory;
            return startTag;
        }
    }
}
