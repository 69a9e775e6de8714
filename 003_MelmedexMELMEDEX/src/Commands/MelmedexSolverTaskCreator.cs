namespace Melmedex.MELMEDEX.Commands
{
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
    using Melmedex.Core.DataModel.DataObjects;

    /// <summary>
    /// Names the MELMEDEX solver to the solver task machinery and creates the solver task of a
    /// setup, run in the connection's working directory.
    /// </summary>
    internal class MelmedexSolverTaskCreator : SolverTaskCreator
    {
        private readonly ISolvableDataObject solvableDataObject;

        internal MelmedexSolverTaskCreator(ISolvableDataObject solvableDataObject, string workingDirectory)
        {
            this.solvableDataObject = solvableDataObject;
            this.WorkingDirectory = workingDirectory;
        }

        public override string SolverTag
        {
            // BatchConnection writes its solver inputs under this prefix, e.g. MelmedexCustomExecutable.
            get { return "Melmedex"; }
        }

        public override IEnumerable<string> SecPluginNames
        {
            get { return new[] { "melmedex" }; }
        }

        protected override SolverTask CreateSolverTaskForForeground()
        {
            return new SolverMultimodeForegroundTask("SolverForegroundTask", (DataObject)solvableDataObject, solvableDataObject, true);
        }
    }
}
