using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// A wrapper class that exposes only getter methods for the entity's properties.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CorrelationScatterChartDataObjectEntityReader
    {
        public const string TypeString = "CorrelationScatterChartDataObject";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public CorrelationScatterChartDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type CorrelationScatterChartDataObject, got " + entityReference.Type, "entityReference");
            this._entity = entityReference;
            this._project = project;
        }

        public int RowIndex { get { return (int)_project.GetProperty(_entity, "RowIndex"); } }
        public int ColumnIndex { get { return (int)_project.GetProperty(_entity, "ColumnIndex"); } }
        public object Axes { get { return _project.GetProperty(_entity, "Axes"); } }
        public DataReference XAxis { get { return (DataReference)_project.GetProperty(_entity, "XAxis"); } }
        public DataReference YAxis { get { return (DataReference)_project.GetProperty(_entity, "YAxis"); } }
        public List<DataReference> Samples_DataVariables { get { return (List<DataReference>)_project.GetProperty(_entity, "Samples_DataVariables"); } }
        public List<DataReference> TrendLine_DataVariables { get { return (List<DataReference>)_project.GetProperty(_entity, "TrendLine_DataVariables"); } }
        public DataReference LinearTrendLine_Variable { get { return (DataReference)_project.GetProperty(_entity, "LinearTrendLine_Variable"); } }
        public double R2LinearTrendLine { get { return (double)_project.GetProperty(_entity, "R2LinearTrendLine"); } }
        public List<DataReference> QuadraticTrendLine_DataVariables { get { return (List<DataReference>)_project.GetProperty(_entity, "QuadraticTrendLine_DataVariables"); } }
        public DataReference QuadraticTrendLine_Variable { get { return (DataReference)_project.GetProperty(_entity, "QuadraticTrendLine_Variable"); } }
        public double R2QuadraticTrendLine { get { return (double)_project.GetProperty(_entity, "R2QuadraticTrendLine"); } }
        public DataReference Samples_Variable { get { return (DataReference)_project.GetProperty(_entity, "Samples_Variable"); } }
        public List<double> LinearCoefficients { get { return (List<double>)_project.GetProperty(_entity, "LinearCoefficients"); } }
        public List<double> QuadraticCoefficients { get { return (List<double>)_project.GetProperty(_entity, "QuadraticCoefficients"); } }

        public static int GetRowIndex(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).RowIndex; }
        public static void SetRowIndex(DataReference entity, int RowIndex, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).RowIndex = RowIndex; }
        public static int GetColumnIndex(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).ColumnIndex; }
        public static void SetColumnIndex(DataReference entity, int ColumnIndex, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).ColumnIndex = ColumnIndex; }
        public static object GetAxes(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).Axes; }
        public static void SetAxes(DataReference entity, object Axes, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).Axes = Axes; }
        public static DataReference GetXAxis(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).XAxis; }
        public static void SetXAxis(DataReference entity, DataReference XAxis, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).XAxis = XAxis; }
        public static DataReference GetYAxis(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).YAxis; }
        public static void SetYAxis(DataReference entity, DataReference YAxis, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).YAxis = YAxis; }
        public static List<DataReference> GetSamples_DataVariables(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).Samples_DataVariables; }
        public static void SetSamples_DataVariables(DataReference entity, List<DataReference> Samples_DataVariables, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).Samples_DataVariables = Samples_DataVariables; }
        public static List<DataReference> GetTrendLine_DataVariables(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).TrendLine_DataVariables; }
        public static void SetTrendLine_DataVariables(DataReference entity, List<DataReference> TrendLine_DataVariables, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).TrendLine_DataVariables = TrendLine_DataVariables; }
        public static DataReference GetLinearTrendLine_Variable(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).LinearTrendLine_Variable; }
        public static void SetLinearTrendLine_Variable(DataReference entity, DataReference LinearTrendLine_Variable, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).LinearTrendLine_Variable = LinearTrendLine_Variable; }
        public static double GetR2LinearTrendLine(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).R2LinearTrendLine; }
        public static void SetR2LinearTrendLine(DataReference entity, double R2LinearTrendLine, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).R2LinearTrendLine = R2LinearTrendLine; }
        public static List<DataReference> GetQuadraticTrendLine_DataVariables(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).QuadraticTrendLine_DataVariables; }
        public static void SetQuadraticTrendLine_DataVariables(DataReference entity, List<DataReference> QuadraticTrendLine_DataVariables, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).QuadraticTrendLine_DataVariables = QuadraticTrendLine_DataVariables; }
        public static DataReference GetQuadraticTrendLine_Variable(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).QuadraticTrendLine_Variable; }
        public static void SetQuadraticTrendLine_Variable(DataReference entity, DataReference QuadraticTrendLine_Variable, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).QuadraticTrendLine_Variable = QuadraticTrendLine_Variable; }
        public static double GetR2QuadraticTrendLine(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).R2QuadraticTrendLine; }
        public static void SetR2QuadraticTrendLine(DataReference entity, double R2QuadraticTrendLine, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).R2QuadraticTrendLine = R2QuadraticTrendLine; }
        public static DataReference GetSamples_Variable(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).Samples_Variable; }
        public static void SetSamples_Variable(DataReference entity, DataReference Samples_Variable, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).Samples_Variable = Samples_Variable; }
        public static List<double> GetLinearCoefficients(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).LinearCoefficients; }
        public static void SetLinearCoefficients(DataReference entity, List<double> LinearCoefficients, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).LinearCoefficients = LinearCoefficients; }
        public static List<double> GetQuadraticCoefficients(DataReference entity, IReadDataModel project) { return new CorrelationScatterChartDataObjectEntityReader(entity, project).QuadraticCoefficients; }
        public static void SetQuadraticCoefficients(DataReference entity, List<double> QuadraticCoefficients, Project project) { new CorrelationScatterChartDataObjectEntityWriter(entity, project).QuadraticCoefficients = QuadraticCoefficients; }
    }

    /// <summary>
    /// A wrapper class that exposes both getter and setter methods for the entity's properties.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CorrelationScatterChartDataObjectEntityWriter : CorrelationScatterChartDataObjectEntityReader
    {
        private readonly Project _project;

        public CorrelationScatterChartDataObjectEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            this._project = project;
        }

        public new int RowIndex
        {
            get { return base.RowIndex; }
            set { var properties = new Dictionary<string, object>(); properties.Add("RowIndex", value); _project.SetProperties(_entity, properties); }
        }

        public new int ColumnIndex
        {
            get { return base.ColumnIndex; }
            set { var properties = new Dictionary<string, object>(); properties.Add("ColumnIndex", value); _project.SetProperties(_entity, properties); }
        }

        public new object Axes
        {
            get { return base.Axes; }
            set { var properties = new Dictionary<string, object>(); properties.Add("Axes", value); _project.SetProperties(_entity, properties); }
        }

        public new DataReference XAxis
        {
            get { return base.XAxis; }
            set { var properties = new Dictionary<string, object>(); properties.Add("XAxis", value); _project.SetProperties(_entity, properties); }
        }

        public new DataReference YAxis
        {
            get { return base.YAxis; }
            set { var properties = new Dictionary<string, object>(); properties.Add("YAxis", value); _project.SetProperties(_entity, properties); }
        }

        public new List<DataReference> Samples_DataVariables
        {
            get { return base.Samples_DataVariables; }
            set { var properties = new Dictionary<string, object>(); properties.Add("Samples_DataVariables", value); _project.SetProperties(_entity, properties); }
        }

        public new List<DataReference> TrendLine_DataVariables
        {
            get { return base.TrendLine_DataVariables; }
            set { var properties = new Dictionary<string, object>(); properties.Add("TrendLine_DataVariables", value); _project.SetProperties(_entity, properties); }
        }

        public new DataReference LinearTrendLine_Variable
        {
            get { return base.LinearTrendLine_Variable; }
            set { var properties = new Dictionary<string, object>(); properties.Add("LinearTrendLine_Variable", value); _project.SetProperties(_entity, properties); }
        }

        public new double R2LinearTrendLine
        {
            get { return base.R2LinearTrendLine; }
            set { var properties = new Dictionary<string, object>(); properties.Add("R2LinearTrendLine", value); _project.SetProperties(_entity, properties); }
        }

        public new List<DataReference> QuadraticTrendLine_DataVariables
        {
            get { return base.QuadraticTrendLine_DataVariables; }
            set { var properties = new Dictionary<string, object>(); properties.Add("QuadraticTrendLine_DataVariables", value); _project.SetProperties(_entity, properties); }
        }

        public new DataReference QuadraticTrendLine_Variable
        {
            get { return base.QuadraticTrendLine_Variable; }
            set { var properties = new Dictionary<string, object>(); properties.Add("QuadraticTrendLine_Variable", value); _project.SetProperties(_entity, properties); }
        }

        public new double R2QuadraticTrendLine
        {
            get { return base.R2QuadraticTrendLine; }
            set { var properties = new Dictionary<string, object>(); properties.Add("R2QuadraticTrendLine", value); _project.SetProperties(_entity, properties); }
        }

        public new DataReference Samples_Variable
        {
            get { return base.Samples_Variable; }
            set { var properties = new Dictionary<string, object>(); properties.Add("Samples_Variable", value); _project.SetProperties(_entity, properties); }
        }

        public new List<double> LinearCoefficients
        {
            get { return base.LinearCoefficients; }
            set { var properties = new Dictionary<string, object>(); properties.Add("LinearCoefficients", value); _project.SetProperties(_entity, properties); }
        }

        public new List<double> QuadraticCoefficients
        {
            get { return base.QuadraticCoefficients; }
            set { var properties = new Dictionary<string, object>(); properties.Add("QuadraticCoefficients", value); _project.SetProperties(_entity, properties); }
        }

    }

}
