using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BaseSamplesChartDataObjectEntityWriter : BaseSamplesChartDataObjectEntityReader
    {
        private readonly Project _project;
        public BaseSamplesChartDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        public new DataReference Labels
        {
            get
            {
                return base.Labels;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Labels", value}});
            }
        }
        public new Dictionary<DataReference, DataReference> Variables
        {
            get
            {
                return base.Variables;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Variables", value}});
            }
        }
        public new Dictionary<DataReference, DataReference> DataVariables
        {
            get
            {
                return base.DataVariables;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"DataVariables", value}});
            }
        }
        public new object Colors
        {
            get
            {
                return base.Colors;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Colors", value}});
            }
        }
        public new bool HasInfeasible
        {
            get
            {
                return base.HasInfeasible;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"HasInfeasible", value}});
            }
        }
        public new Dictionary<DataReference, string> ParameterUnits
        {
            get
            {
                return base.ParameterUnits;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"ParameterUnits", value}});
            }
        }
        public new object ParetoFrontsTimeStamp
        {
            get
            {
                return base.ParetoFrontsTimeStamp;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"ParetoFrontsTimeStamp", value}});
            }
        }
    }
}
