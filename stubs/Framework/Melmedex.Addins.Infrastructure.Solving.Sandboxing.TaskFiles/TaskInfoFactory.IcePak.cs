// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    public static partial class TaskInfoFactory
    {
        /// <summary>A file the run reads or writes.</summary>
        public static TaskFileInfo CreateTaskFileInfo(SolverTask task, string fileName) { return new TaskFileInfo(fileName, "File"); }

        /// <summary>A file the run appends to, watched while it runs.</summary>
        public static TaskFileInfo CreateAppendedTaskFileInfo(SolverTask task, string fileName, FileType type, InquireFileInfo inquire)
        {
            return new TaskFileInfo(fileName, "Appended " + type + (inquire == null ? "" : " " + inquire.Purpose));
        }
    }
}
