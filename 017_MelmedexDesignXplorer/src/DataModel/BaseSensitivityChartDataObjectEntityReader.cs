using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.DesignXplorer.DataModel
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BaseSensitivityChartDataObjectEntityReader
    {
        public const string TypeString = "BaseSensitivityChartDataObject";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public BaseSensitivityChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type BaseSensitivityChartDataObject, got " + entityReference.Type, "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public object Mode
        {
            get
            {
                return _project.GetProperty(_entity, "Mode");
            }
        }
        public DataReference BarChart
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "BarChart");
            }
        }
        public DataReference Labels
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "Labels");
            }
        }
        public Dictionary<DataReference, DataReference> Bar_Variables
        {
            get
            {
                return (Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, "Bar_Variables");
            }
        }
        public Dictionary<DataReference, DataReference> Bar_DataVariables
        {
            get
            {
                return (Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, "Bar_DataVariables");
            }
        }
        public Dictionary<DataReference, DataReference> Bar_ManufVariables
        {
            get
            {
                return (Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, "Bar_ManufVariables");
            }
        }
        public Dictionary<DataReference, DataReference> Bar_ManufDataVariables
        {
            get
            {
                return (Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, "Bar_ManufDataVariables");
            }
        }
        public DataReference PieChart
        {
            get
            {
                return (DataReference)_project.GetProperty(_entity, "PieChart");
            }
        }
        public Dictionary<DataReference, DataReference> Pie_DataVariables
        {
            get
            {
                return (Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, "Pie_DataVariables");
            }
        }
        public Dictionary<DataReference, DataReference> Pie_Variables
        {
            get
            {
                return (Dictionary<DataReference, DataReference>)_project.GetProperty(_entity, "Pie_Variables");
            }
        }

        public static object GetMode(DataReference entity, IReadDataModel project)
        {
            return new BaseSensitivityChartDataObjectEntityReader(entity, project).Mode;
        }
        public static void SetMode(DataReference entity, object Mode, Project project)
        {
            new BaseSensitivityChartDataObjectEntityWriter(entity, project).Mode = Mode;
        }
        public static DataReference GetBarChart(DataReference entity, IReadDataModel project)
        {
            return new BaseSensitivityChartDataObjectEntityReader(entity, project).BarChart;
        }
        public static void SetBarChart(DataReference entity, DataReference BarChart, Project project)
        {
            new BaseSensitivityChartDataObjectEntityWriter(entity, project).BarChart = BarChart;
        }
        public static DataReference GetLabels(DataReference entity, IReadDataModel project)
        {
            return new BaseSensitivityChartDataObjectEntityReader(entity, project).Labels;
        }
        public static void SetLabels(DataReference entity, DataReference Labels, Project project)
        {
            new BaseSensitivityChartDataObjectEntityWriter(entity, project).Labels = Labels;
        }
        public static Dictionary<DataReference, DataReference> GetBar_Variables(DataReference entity, IReadDataModel project)
        {
            return new BaseSensitivityChartDataObjectEntityReader(entity, project).Bar_Variables;
        }
        public static void SetBar_Variables(DataReference entity, Dictionary<DataReference, DataReference> Bar_Variables, Project project)
        {
            new BaseSensitivityChartDataObjectEntityWriter(entity, project).Bar_Variables = Bar_Variables;
        }
        public static Dictionary<DataReference, DataReference> GetBar_DataVariables(DataReference entity, IReadDataModel project)
        {
            return new BaseSensitivityChartDataObjectEntityReader(entity, project).Bar_DataVariables;
        }
        public static void SetBar_DataVariables(DataReference entity, Dictionary<DataReference, DataReference> Bar_DataVariables, Project project)
        {
            new BaseSensitivityChartDataObjectEntityWriter(entity, project).Bar_DataVariables = Bar_DataVariables;
        }
        public static Dictionary<DataReference, DataReference> GetBar_ManufVariables(DataReference entity, IReadDataModel project)
        {
            return new BaseSensitivityChartDataObjectEntityReader(entity, project).Bar_ManufVariables;
        }
        public static void SetBar_ManufVariables(DataReference entity, Dictionary<DataReference, DataReference> Bar_ManufVariables, Project project)
        {
            new BaseSensitivityChartDataObjectEntityWriter(entity, project).Bar_ManufVariables = Bar_ManufVariables;
        }
        public static Dictionary<DataReference, DataReference> GetBar_ManufDataVariables(DataReference entity, IReadDataModel project)
        {
            return new BaseSensitivityChartDataObjectEntityReader(entity, project).Bar_ManufDataVariables;
        }
        public static void SetBar_ManufDataVariables(DataReference entity, Dictionary<DataReference, DataReference> Bar_ManufDataVariables, Project project)
        {
            new BaseSensitivityChartDataObjectEntityWriter(entity, project).Bar_ManufDataVariables = Bar_ManufDataVariables;
        }
        public static DataReference GetPieChart(DataReference entity, IReadDataModel project)
        {
            return new BaseSensitivityChartDataObjectEntityReader(entity, project).PieChart;
        }
        public static void SetPieChart(DataReference entity, DataReference PieChart, Project project)
        {
            new BaseSensitivityChartDataObjectEntityWriter(entity, project).PieChart = PieChart;
        }
        public static Dictionary<DataReference, DataReference> GetPie_DataVariables(DataReference entity, IReadDataModel project)
        {
            return new BaseSensitivityChartDataObjectEntityReader(entity, project).Pie_DataVariables;
        }
        public static void SetPie_DataVariables(DataReference entity, Dictionary<DataReference, DataReference> Pie_DataVariables, Project project)
        {
            new BaseSensitivityChartDataObjectEntityWriter(entity, project).Pie_DataVariables = Pie_DataVariables;
        }
        public static Dictionary<DataReference, DataReference> GetPie_Variables(DataReference entity, IReadDataModel project)
        {
            return new BaseSensitivityChartDataObjectEntityReader(entity, project).Pie_Variables;
        }
        public static void SetPie_Variables(DataReference entity, Dictionary<DataReference, DataReference> Pie_Variables, Project project)
        {
            new BaseSensitivityChartDataObjectEntityWriter(entity, project).Pie_Variables = Pie_Variables;
        }
    }
}
