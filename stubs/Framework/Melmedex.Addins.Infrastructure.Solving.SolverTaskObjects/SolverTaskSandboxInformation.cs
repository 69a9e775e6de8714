// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;

namespace Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects
{
    /// <summary>How a solver task's files are kept apart from the project while it runs.</summary>
    public class SolverTaskSandboxInformation
    {
        public SolverTaskSandboxInformation(SandboxMode sandboxMode, bool copyInputFiles, bool copyOutputFiles)
        {
            SandboxMode = sandboxMode;
            CopyInputFiles = copyInputFiles;
            CopyOutputFiles = copyOutputFiles;
        }

        public SandboxMode SandboxMode { get; private set; }
        public bool CopyInputFiles { get; private set; }
        public bool CopyOutputFiles { get; private set; }
    }
}
