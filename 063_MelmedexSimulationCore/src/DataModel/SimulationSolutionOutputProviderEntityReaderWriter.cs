#region Using Directives

using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

#endregion

namespace Melmedex.Simulation.Core.DataModel
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationSolutionOutputProviderEntityReader
    {
        public const string TypeString = "SimulationSolutionOutputProvider";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public SimulationSolutionOutputProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SimulationSolutionOutputProvider, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SimulationSolutionOutputProviderEntityWriter : SimulationSolutionOutputProviderEntityReader
    {
        private readonly Project _project;

        public SimulationSolutionOutputProviderEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }
}
