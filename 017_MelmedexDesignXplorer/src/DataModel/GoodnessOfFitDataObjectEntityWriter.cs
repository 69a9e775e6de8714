using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
    public class GoodnessOfFitDataObjectEntityWriter : GoodnessOfFitDataObjectEntityReader
    {
        private readonly Project _project;

        public GoodnessOfFitDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public DataReference Model
        {
            get { return base.Model; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "Model", value } }); }
        }

        public Dictionary<DataReference, object> DiscreteExpressions
        {
            get { return base.DiscreteExpressions; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "DiscreteExpressions", value } }); }
        }

        public DataReference GOFTable
        {
            get { return base.GOFTable; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "GOFTable", value } }); }
        }

        public DataReference ScatterChart
        {
            get { return base.ScatterChart; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "ScatterChart", value } }); }
        }

        public bool AdvancedGoodnessOfFitAvailable
        {
            get { return base.AdvancedGoodnessOfFitAvailable; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "AdvancedGoodnessOfFitAvailable", value } }); }
        }

        public DataReference VPGOFTable
        {
            get { return base.VPGOFTable; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "VPGOFTable", value } }); }
        }

        public DataReference CVGOFTable
        {
            get { return base.CVGOFTable; }
            set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "CVGOFTable", value } }); }
        }
    }
}
