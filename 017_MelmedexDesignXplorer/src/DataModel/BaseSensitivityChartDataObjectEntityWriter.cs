using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BaseSensitivityChartDataObjectEntityWriter : BaseSensitivityChartDataObjectEntityReader
    {
        private readonly Project _project;
        public BaseSensitivityChartDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        public new object Mode
        {
            get
            {
                return base.Mode;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Mode", value}});
            }
        }
        public new DataReference BarChart
        {
            get
            {
                return base.BarChart;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"BarChart", value}});
            }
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
        public new Dictionary<DataReference, DataReference> Bar_Variables
        {
            get
            {
                return base.Bar_Variables;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Bar_Variables", value}});
            }
        }
        public new Dictionary<DataReference, DataReference> Bar_DataVariables
        {
            get
            {
                return base.Bar_DataVariables;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Bar_DataVariables", value}});
            }
        }
        public new Dictionary<DataReference, DataReference> Bar_ManufVariables
        {
            get
            {
                return base.Bar_ManufVariables;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Bar_ManufVariables", value}});
            }
        }
        public new Dictionary<DataReference, DataReference> Bar_ManufDataVariables
        {
            get
            {
                return base.Bar_ManufDataVariables;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Bar_ManufDataVariables", value}});
            }
        }
        public new DataReference PieChart
        {
            get
            {
                return base.PieChart;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"PieChart", value}});
            }
        }
        public new Dictionary<DataReference, DataReference> Pie_DataVariables
        {
            get
            {
                return base.Pie_DataVariables;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Pie_DataVariables", value}});
            }
        }
        public new Dictionary<DataReference, DataReference> Pie_Variables
        {
            get
            {
                return base.Pie_Variables;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object> {{"Pie_Variables", value}});
            }
        }
    }
}
