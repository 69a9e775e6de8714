using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.Utilities.Collections;

namespace Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects
{
    public static class ConvrgChartEntityExtMethods
    {
        /// <summary>
        /// Get the X axis quantity name from the given chart.
        /// </summary>
        /// <param name="convergenceChartEntity">The chart.</param>
        /// <returns></returns>
        public static string GetXAxisQuantityName(this ConvergenceChartEntity convergenceChartEntity)
        {
            string xAxisQuantityName = string.Empty;

            // A missing or dead axis reference yields an empty name rather than an error.
            if (convergenceChartEntity.AxisX != null && convergenceChartEntity.AxisX.IsAlive)
            {
                // The reference is resolved against the current project each call; the result is
                // not cached.
                AxisContinuousEntity axisContinuousEntity = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity.AxisX);

                xAxisQuantityName = axisContinuousEntity.QuantityName;
            }

            return xAxisQuantityName;
        }

        /// <summary>
        /// Set the X axis quantity name to the given chart.
        /// </summary>
        /// <param name="convergenceChartEntity">The chart.</param>
        /// <param name="name">The quantity name.</param>
        public static void SetXAxisQuantityName(this ConvergenceChartEntity convergenceChartEntity, string name)
        {
            // With no live X axis the name is silently not stored.
            if (convergenceChartEntity.AxisX != null && convergenceChartEntity.AxisX.IsAlive)
            {
                AxisContinuousEntity axisProperties = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity.AxisX);
                axisProperties.QuantityName = name;
            }
        }

        #region Common Chart Property Handling
        /// <summary>
        /// Handle common chart property changes.
        /// </summary>
        /// <param name="convergenceChartEntity">The chart.</param>
        /// <param name="propertyChanges">The property changes.</param>
        public static void HandleCommonChartPropertyChanges(this ConvergenceChartEntity convergenceChartEntity, ReadOnlyDictionary<string, object> propertyChanges)
        {
            foreach (KeyValuePair<string, object> pair in propertyChanges)
            {
                switch(pair.Key)
                {
                    // Only changes to the XAxis property trigger work here; all other keys are
                    // ignored.
                    case "XAxis":
                        HandleXAxisQuanityName(convergenceChartEntity);
                        break;
                    default:
                        break;
                };
            }
        }

        /// <summary>
        /// Handle common chart property changes.
        /// </summary>
        /// <param name="axisContinuousEntity">The AxisContinuousEntity for which property change has happened.</param>
        /// <param name="propertyChanges">The property changes.</param>
        public static void HandleCommonChartPropertyChanges(this AxisContinuousEntity axisContinuousEntity, ReadOnlyDictionary<string, object> propertyChanges)
        {
            //get the reference ConvergenceChartEntity
            System.Collections.ObjectModel.ReadOnlyCollection<DataReference> references = CurrentContext.AsQueryContext.Project.GetDataReferencesByType(axisContinuousEntity.Container.ContainerReference, "ConvergenceChart");
            // Stays null when no ConvergenceChart in the axis's container uses this axis as its X
            // axis; then QuantityName changes do nothing.
            ConvergenceChartEntity convergenceChartEntity = null;

            foreach (DataReference reference in references)
            {
                ConvergenceChartEntity convergenceChart = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(reference);

                // Only the X axis is matched, so a quantity change on a chart's Y axis is not
                // handled here.
                if (convergenceChart.AxisX == axisContinuousEntity.GetDataReference())
                {
                    convergenceChartEntity = convergenceChart;
                    break;
                }
            }

            //handle events related to the chart.
            foreach (KeyValuePair<string, object> pair in propertyChanges)
            {
                switch (pair.Key)
                {
                    case "QuantityName":
                        if (convergenceChartEntity != null)
                        {
                            AxisContinuousEntity AxisProperty = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity.AxisX);
                            if (AxisProperty != null && AxisProperty.AutomaticRange == true)
                            {
                                // With automatic range on, the range is recomputed for the new
                                // quantity, whose values may span a different interval.
                                ChartGenerator.UpdateAxisProperties(CurrentContext.AsWriteContext, convergenceChartEntity.AxisX, "AutomaticRange", true);
                            }
                            // The Y range is recomputed too, because the plotted values along X
                            // change with the X quantity.
                            AxisContinuousEntity AxisYProperty = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(convergenceChartEntity.AxisY);
                            if (AxisYProperty != null && AxisYProperty.AutomaticRange == true)
                            {
                                ChartGenerator.UpdateAxisProperties(CurrentContext.AsWriteContext, convergenceChartEntity.AxisY, "AutomaticRange", true);
                            }
                            
                            // Runs after the range updates so the plot is rebuilt against the
                            // refreshed axes.
                            HandleXAxisQuanityName(convergenceChartEntity);
                        }
                        break;
                    default:
                        break;
                };
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Updates the required things when the X axis quantity is changed on the given chart.
        /// </summary>
        /// <param name="convergenceChartEntity">The chart.</param>
        private static void HandleXAxisQuanityName(ConvergenceChartEntity convergenceChartEntity)
        {
            // chart will reset the plot display as below lines will clear the plot of previous data values.
            convergenceChartEntity.UpdateVariablesRefinementLevel();
            // Refinement levels are updated before the plot is reset and the chart updated, so the
            // rebuild uses the new levels.
            convergenceChartEntity.ResetPlot(CurrentContext.AsWriteContext);

            convergenceChartEntity.Update(CurrentContext.AsWriteContext);
        }

        #endregion
    }
}
