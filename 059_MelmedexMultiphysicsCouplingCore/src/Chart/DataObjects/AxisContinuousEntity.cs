/*
 * Holds the settings of one continuous chart axis (quantity, title, scale and range) and copies
 * edits to them onto the scene-graph axis through ChartGenerator. The Logrithmic property converts
 * between Scale and LogBase. Range reads replace infinite placeholder limits with the range the
 * chart generator calculates. Whether that range comes from the bottom or the left axis depends on
 * whether this object is the owning chart's AxisX. Property changes are handled key by key after
 * the base handler runs, and quantity and scale changes also revalidate the chart.
 */
using System;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Nodes;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Utilities.Collections;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using static Melmedex.MultiphysicsCoupling.Core.Utilities;

namespace Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects
{
    [DataEntity("AxisContinuous", Exposure = ExposureLevel.Internal,
        Usage = SpecUsage.ReadOnlyOnCreate, IsDesignPointInvariant = true, JournalVariableName = "AxisContinuous")]
    public class AxisContinuousEntity : DataObject
    {
        public AxisContinuousEntity(string name, DataObjectContainer container)  : base(name, container) {}
        [Spec(Label = "QuantityName", Exposure = ExposureLevel.Internal, Default = "Coupling Iteration",
            Usage = SpecUsage.ReadOnlyOnCreate, IsDesignPointInvariant = true)]
        public string QuantityName;
        [Spec(Label = "Title", Exposure = ExposureLevel.Internal,
            Usage = SpecUsage.ReadOnlyOnCreate, IsDesignPointInvariant = true)]
        public string Title;
        [Spec(Label = "Scale", Default = Scale.CommonLog, Exposure = ExposureLevel.Internal,
            Usage = SpecUsage.ReadOnlyOnCreate, IsDesignPointInvariant = true)]
        public Scale Scale;
        [Spec(Label = "AutomaticRange", Default = true, Exposure = ExposureLevel.Internal,
            Usage = SpecUsage.ReadOnlyOnCreate, IsDesignPointInvariant = true)]
        public bool AutomaticRange;
        /// <summary>
        /// A default of negative infinity means no explicit minimum; RangeMaximum uses positive
        /// infinity the same way, and both are restored when AutomaticRange is switched on.
        /// </summary>
        [Spec(Label = "RangeMinimum", Exposure = ExposureLevel.Internal, Default = Double.NegativeInfinity,
            Usage = SpecUsage.ReadOnlyOnCreate, IsDesignPointInvariant = true)]
        public double RangeMinimum;
        [Spec(Label = "RangeMaximum", Exposure = ExposureLevel.Internal, Default = Double.PositiveInfinity,
            Usage = SpecUsage.ReadOnlyOnCreate, IsDesignPointInvariant = true)]
        public double RangeMaximum;

        public Node SceneGraphAxis
        {
            get;
            set;
        }

        /// <summary>
        /// Maps Linear to Linear, CommonLog to Base10 and NaturalLog to BaseE in both directions. A
        /// Scale outside these three reads as Linear, and an unmatched LogBase written here leaves
        /// Scale unchanged.
        /// </summary>
        internal LogBase Logrithmic 
        { 
            get 
            {
                LogBase b = LogBase.Linear;
                switch (Scale)
                { 
                    case Scale.Linear:
                        b = LogBase.Linear;
                        break;
                    case Scale.CommonLog:
                        b = LogBase.Base10;
                        break;
                    case Scale.NaturalLog:
                        b= LogBase.BaseE;
                        break;
                }
                return b;
            } 
 
            set 
            {
                switch (value)
                { 
                    case LogBase.Linear:
                        Scale = Scale.Linear;
                        break;
                    case LogBase.Base10:
                        Scale = Scale.CommonLog;
                        break;
                    case LogBase.BaseE:
                        Scale = Scale.NaturalLog;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the effective limit rather than the stored one. A stored RangeMaximum of 100
        /// returns 100, but positive infinity returns whatever GetCalculatedAxisRange reports for
        /// the chart. Names other than the two range names fall through to GetProperty.
        /// </summary>
        public object GetRangePropertyValue(string name)
        {
            ConvergenceChartEntity chart = GetChartFromAxis(CurrentContext.AsQueryContext, GetDataReference());
            // Any axis that is not the chart's AxisX is treated as the left axis.
            string axisName = "AxisLeft";

            if (chart.AxisX == GetDataReference())
            {
                axisName = "AxisBottom";
            }

            switch (name)
            {
                case "RangeMinimum":
                    double min = RangeMinimum;
                    if (Double.IsNegativeInfinity(min))
                    {
                        min = (double)ChartGenerator.GetCalculatedAxisRange(CurrentContext.AsQueryContext, chart.GetDataReference(), axisName, name);
                    }
                    return min;
                case "RangeMaximum":
                    double max = RangeMaximum;
                    if (Double.IsPositiveInfinity(max))
                    {
                        max = (double)ChartGenerator.GetCalculatedAxisRange(CurrentContext.AsQueryContext, chart.GetDataReference(), axisName, name);
                    }
                    return max;
            }
            return GetProperty(name);
        }

        /// <summary>
        /// The owning chart is looked up once, before the loop, and is shared by every change in
        /// the batch.
        /// </summary>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            base.HandlePropertyChanges(propertyChanges);

            var chart = GetChartFromAxis(CurrentContext.AsQueryContext, GetDataReference());

            foreach (var change in propertyChanges)
            {
                switch (change.Key)
                {
                    case "QuantityName":
                        // The whole change set is passed on, not only this entry. The title and
                        // display text both take the new quantity name, and a non-string value
                        // sets them to null.
                        this.HandleCommonChartPropertyChanges(propertyChanges);
                        Title = this.DisplayText = change.Value as string;
                        SCRulesManager.GetInstance().ValidateChart(chart.GetDataReference());
                        break;

                    case "Scale":
                        // Sends the converted LogBase under the name "Logrithmic", not the raw
                        // Scale value.
                        ChartGenerator.UpdateAxisProperties(CurrentContext.AsWriteContext, GetDataReference(), "Logrithmic", Logrithmic);
                        SCRulesManager.GetInstance().ValidateChart(chart.GetDataReference());
                        break;

                    case "Title":
                    case "RangeMinimum":
                    case "RangeMaximum":
                        // These values are sent to the scene-graph axis unchanged and do not
                        // trigger chart validation.
                        ChartGenerator.UpdateAxisProperties(CurrentContext.AsWriteContext, GetDataReference(), change.Key, change.Value);
                        break;

                    case "AutomaticRange":
                        // Switching automatic range off sends nothing and keeps the current
                        // limits. Switching it on pushes the flag to the scene-graph axis and
                        // resets both limits to their infinite placeholders, so later reads return
                        // calculated values.
                        bool autoRng = (bool)change.Value;
                        if (autoRng == true) 
                        { 
                            ChartGenerator.UpdateAxisProperties(CurrentContext.AsWriteContext, GetDataReference(), change.Key, change.Value);
                            RangeMinimum = Double.NegativeInfinity;
                            RangeMaximum = Double.PositiveInfinity;
                        }                        
                        break;

                    default:
                        break;
                }
            }
        }
    }
}
