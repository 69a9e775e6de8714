using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Nodes;

namespace Melmedex.Fluent.Data
{
    /// <summary>The kinds of convergence chart a solution cell shows.</summary>
    public enum MonitorChartType
    {
        Residual,
        UserDefined
    }

    /// <summary>A convergence chart of a Fluent solution cell: its axes and the variables it plots.</summary>
    [DataEntity(EntityName)]
    public class ConvergenceChartEntity : DataObject
    {
        public const string EntityName = "ConvergenceChart";

        /// <summary>A residual chart's reference is named after it (ResidualConvergenceChart), a user-defined one ConvergenceChart.</summary>
        public ConvergenceChartEntity(DataObjectContainer container, string displayText, MonitorChartType chartType)
            : base(chartType == MonitorChartType.Residual ? "Residual" + EntityName : EntityName, container)
        {
            DisplayText = displayText;
            ChartType = chartType;
            Variables = new List<DataReference>();
            AxisContinuousEntity x = new AxisContinuousEntity(container) { Title = "Iteration", QuantityName = XAxisQuantity.Iteration };
            AxisContinuousEntity y = new AxisContinuousEntity(container) { Title = chartType == MonitorChartType.Residual ? "Residual" : "Value" };
            if (chartType == MonitorChartType.Residual) y.Scale = Scale.CommonLog;
            AxisX = x.GetDataReference();
            AxisY = y.GetDataReference();
        }

        [Spec(Usage = SpecUsage.Local)]
        public string DisplayText { get; set; }

        public MonitorChartType ChartType { get; private set; }

        public DataReference AxisX { get; private set; }

        public DataReference AxisY { get; private set; }

        /// <summary>The name of the quantity on the X axis.</summary>
        public string XAxis { get { return ((AxisContinuousEntity)Container.GetDataObject(new TypeNamePair(AxisContinuousEntity.EntityName, AxisX.Name))).QuantityName.ToString(); } }

        /// <summary>The chart's variables (ChartVariable entities), in the order they were added.</summary>
        public List<DataReference> Variables { get; private set; }

        private ChartXY sceneGraphChart;
        private Legend sceneGraphChartLegend;

        /// <summary>The chart's scene: its axes and a curve a variable, named after the chart's entity.</summary>
        public Node SceneGraphChart
        {
            get
            {
                if (sceneGraphChart == null)
                {
                    sceneGraphChart = new ChartXY { Name = Name, Label = DisplayText };
                    sceneGraphChart.AxisBottom = Axis(AxisX).SceneGraphAxis;
                    sceneGraphChart.AxisLeft = Axis(AxisY).SceneGraphAxis;
                    sceneGraphChart.Attach(sceneGraphChart.AxisBottom);
                    sceneGraphChart.Attach(sceneGraphChart.AxisLeft);
                }
                foreach (ChartVariableEntity variable in GetVariables())
                {
                    VariableXY curve = (VariableXY)variable.SceneGraphVariable;
                    if (!sceneGraphChart.Variables.Contains(curve)) sceneGraphChart.Variables.Attach(curve);
                }
                return sceneGraphChart;
            }
        }

        /// <summary>The chart's legend: an entry a variable, with its display text.</summary>
        public Node SceneGraphChartLegend
        {
            get
            {
                if (sceneGraphChartLegend == null) sceneGraphChartLegend = new Legend { Name = Name + "Legend", Orientation = Orientation.Vertical };
                sceneGraphChartLegend.Clear();
                foreach (ChartVariableEntity variable in GetVariables())
                {
                    sceneGraphChartLegend.Attach(new Node { Label = variable.DisplayText });
                }
                return sceneGraphChartLegend;
            }
        }

        private AxisContinuousEntity Axis(DataReference axis)
        {
            return (AxisContinuousEntity)Container.GetDataObject(new TypeNamePair(AxisContinuousEntity.EntityName, axis.Name));
        }

        public IEnumerable<ChartVariableEntity> GetVariables()
        {
            return Variables.Select(v => (ChartVariableEntity)Container.GetDataObject(new TypeNamePair(ChartVariableEntity.EntityName, v.Name))).Where(v => v != null).ToList();
        }
    }

    /// <summary>A continuous axis of a convergence chart.</summary>
    [DataEntity(EntityName)]
    public class AxisContinuousEntity : DataObject
    {
        public const string EntityName = "AxisContinuous";

        public AxisContinuousEntity(DataObjectContainer container) : base(EntityName, container)
        {
            AutomaticRange = true;
            RangeMaximum = 1.0;
        }

        [Spec(Usage = SpecUsage.Local)]
        public string Title { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public Scale Scale { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public XAxisQuantity QuantityName { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public bool AutomaticRange { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public double RangeMinimum { get; set; }

        [Spec(Usage = SpecUsage.Local)]
        public double RangeMaximum { get; set; }

        private AxisContinuous sceneGraphAxis;

        /// <summary>The axis in the chart's scene: its title, logarithmic scale and range.</summary>
        public Node SceneGraphAxis
        {
            get
            {
                if (sceneGraphAxis == null) sceneGraphAxis = new AxisContinuous { Name = Name };
                sceneGraphAxis.Label = Title;
                sceneGraphAxis.Logrithmic = Scale == Scale.CommonLog ? LogBase.Log10 : Scale == Scale.NaturalLog ? LogBase.Ln : LogBase.None;
                if (AutomaticRange) sceneGraphAxis.RangeReset();
                else sceneGraphAxis.Range = new Melviren.SceneGraph.Properties.Quantity<Melviren.SceneGraph.Properties.MinMax<double>>(new Melviren.SceneGraph.Properties.MinMax<double>(RangeMinimum, RangeMaximum), string.Empty);
                return sceneGraphAxis;
            }
        }

        /// <summary>The value of a range property (RangeMinimum, RangeMaximum) by its name.</summary>
        public object GetRangePropertyValue(string name)
        {
            switch (name)
            {
                case "RangeMinimum": return RangeMinimum;
                case "RangeMaximum": return RangeMaximum;
                default: throw new System.ArgumentException("No range property " + name, "name");
            }
        }
    }

    /// <summary>
    /// A quantity the solver reports and charts can plot (named after it, as the transcript heads its column),
    /// with the values read for it.
    /// </summary>
    [DataEntity(EntityName)]
    public class ChartVariableDataEntity : DataObject
    {
        public const string EntityName = "ChartVariableData";

        public ChartVariableDataEntity(DataObjectContainer container, string variable, MonitorChartType variableType) : base(variable, container)
        {
            VariableType = variableType;
            XValues = new List<double>();
            YValues = new List<double>();
        }

        /// <summary>The kind of chart that plots the quantity: the transcript's residuals go to residual charts.</summary>
        public MonitorChartType VariableType { get; private set; }

        public List<double> XValues { get; private set; }

        public List<double> YValues { get; private set; }
    }

    /// <summary>A variable a convergence chart plots: one residual or monitor of the solver, by its name.</summary>
    [DataEntity(EntityName)]
    public class ChartVariableEntity : DataObject
    {
        public const string EntityName = "ChartVariable";

        public ChartVariableEntity(DataObjectContainer container, ConvergenceChartEntity chart, string displayText, string variable) : base(EntityName, container)
        {
            ContainingChartEntity = chart;
            DisplayText = displayText;
            Variable = variable;
            XValues = new List<double>();
            YValues = new List<double>();
        }

        public ConvergenceChartEntity ContainingChartEntity { get; private set; }

        [Spec(Usage = SpecUsage.Local)]
        public string DisplayText { get; set; }

        /// <summary>The name of the solver quantity, as the transcript heads its column.</summary>
        [Spec(Usage = SpecUsage.Local)]
        public string Variable { get; set; }

        /// <summary>The curve's colour, line width and symbol size.</summary>
        public Melmedex.Utilities.Color Color { get; set; } = new Melmedex.Utilities.Color(255, 0, 0);

        [Spec(Usage = SpecUsage.Local)]
        public float LineWidth { get; set; } = 1;

        [Spec(Usage = SpecUsage.Local)]
        public uint SymbolSize { get; set; } = 3;

        private VariableXY sceneGraphVariable;

        /// <summary>The variable's curve in the chart's scene, holding the values read from the transcript.</summary>
        public Node SceneGraphVariable
        {
            get
            {
                if (sceneGraphVariable == null)
                {
                    sceneGraphVariable = new VariableXY { Name = Name, Label = DisplayText, XData = new VariableData(), YData = new VariableData(), Style = new VariableRenderStyle() };
                }
                sceneGraphVariable.XData.Data = XValues;
                sceneGraphVariable.YData.Data = YValues;
                return sceneGraphVariable;
            }
        }

        /// <summary>The iterations (or times) read from the transcript.</summary>
        public List<double> XValues { get; private set; }

        public List<double> YValues { get; private set; }
    }
}
