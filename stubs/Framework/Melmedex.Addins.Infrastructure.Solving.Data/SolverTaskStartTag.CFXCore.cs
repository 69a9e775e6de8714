// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public partial class SolverTaskStartTag
    {
        /// <summary>A start in the given working directory, with the data kept for it.</summary>
        public SolverTaskStartTag(string workingDirectory, PersistedTaskData persistedTaskData, UpdateOptions updateOptions)
            : this(updateOptions)
        {
            WorkingDirectory = workingDirectory;
            PersistedTaskData = persistedTaskData;
        }

        public string WorkingDirectory { get; private set; }

        public PersistedTaskData PersistedTaskData { get; private set; }
    }
}
