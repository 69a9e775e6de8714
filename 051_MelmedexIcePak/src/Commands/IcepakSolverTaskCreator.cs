namespace Melmedex.IcePak.Commands
{
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
    using Melmedex.Core.DataModel.DataObjects;

    /// <summary>
    /// The solver task of an Icepak solution: the Icepak solver, run in the job's directory (the
    /// Icepak project the setup prepared, which holds the solver's command line in launcher.txt).
    /// </summary>
    internal class IcepakSolverTaskCreator : SolverTaskCreator
    {
        private readonly ISolvableDataObject solvableDataObject;

        internal IcepakSolverTaskCreator(ISolvableDataObject solvableDataObject, string jobName)
        {
            this.solvableDataObject = solvableDataObject;
            this.WorkingDirectory = jobName;
        }

        public override string SolverTag
        {
            // ResultsDataObject writes its solver inputs under this prefix, e.g. IcepakJobName.
            get { return "Icepak"; }
        }

        public override IEnumerable<string> SecPluginNames
        {
            get { return new[] { "icepak" }; }
        }

        protected override SolverTask CreateSolverTaskForForeground()
        {
            return new SolverMultimodeForegroundTask("SolverForegroundTask", (DataObject)solvableDataObject, solvableDataObject, true);
        }
    }
}
