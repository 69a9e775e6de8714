// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    /// <summary>A file of a solver task's run directory and what it is for.</summary>
    public partial class TaskFileInfo
    {
        public TaskFileInfo(string fileName, string role) { FileName = fileName; Role = role; }

        public string FileName { get; private set; }
        public string Role { get; private set; }
    }

    public static partial class TaskInfoFactory
    {
        public static TaskFileInfo CreateExclusionTaskFileInfo(SolverTask task, string fileName) { return new TaskFileInfo(fileName, "Exclusion"); }
        public static TaskFileInfo CreateSolverTranscriptTaskFileInfo(SolverTask task, string fileName) { return new TaskFileInfo(fileName, "Transcript"); }
        public static TaskFileInfo CreateInterruptTaskFileInfo(SolverTask task, string fileName) { return new TaskFileInfo(fileName, "Interrupt"); }
    }
}
