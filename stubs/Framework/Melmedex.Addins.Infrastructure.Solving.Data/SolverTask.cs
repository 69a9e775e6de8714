// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Diagnostics;
using System.Linq;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    /// <summary>
    /// A solver run of a component, kept in the component's container while it runs: the solver
    /// process, its working directory and the data object it reports to.
    /// </summary>
    [DataEntity("SolverTask")]
    public abstract partial class SolverTask : DataObject, IOwnWorkingDirectory
    {
        protected SolverTask(string name, DataObject source, ISolvableDataObject solvable, bool ownsSource)
            : base(name, source.Container)
        {
            Solvable = solvable;
        }

        public ISolvableDataObject Solvable { get; private set; }
        public string WorkingDirectory { get; set; }
        public bool IsRunningAsPartOfDesignPointUpdateViaRsm { get; set; }
        public Process Process { get; set; }

        /// <summary>Set while the run goes on without the update waiting for it.</summary>
        public bool RunInBackground { get; set; }

        public bool IsRunning()
        {
            return Process != null && !Process.HasExited;
        }

        /// <summary>The solver task kept in the container, or null.</summary>
        public static SolverTask GetSolverTaskDataObject(DataObjectContainer container, bool includeFinished)
        {
            if (container == null) return null;
            return container.GetDataObjectsByType<SolverTask>().FirstOrDefault(t => includeFinished || t.IsRunning());
        }

        /// <summary>Asks the running solver to stop by killing its process.</summary>
        public void InterruptSec(IOwnWorkingDirectory activeWorkingDirectory)
        {
            if (IsRunning()) Process.Kill();
        }
    }

    [DataEntity("SolverMultimodeForegroundTask")]
    public partial class SolverMultimodeForegroundTask : SolverTask
    {
        public SolverMultimodeForegroundTask(string name, DataObject source, ISolvableDataObject solvable, bool ownsSource)
            : base(name, source, solvable, ownsSource) { }
    }

    [DataEntity("SolverBackgroundTask")]
    public partial class SolverBackgroundTask : SolverTask
    {
        public SolverBackgroundTask(string name, DataObject source, ISolvableDataObject solvable, bool ownsSource)
            : base(name, source, solvable, ownsSource) { }
    }

    [DataEntity("SolverRsmTask")]
    public partial class SolverRsmTask : SolverTask
    {
        public SolverRsmTask(string name, DataObject source, ISolvableDataObject solvable, bool ownsSource)
            : base(name, source, solvable, ownsSource) { }
    }
}
