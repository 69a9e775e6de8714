/*
 * Turns a source key into chart content: it looks up the graph data generator for the
 * material-property key, hands the whole update to a forwarded chart plugin when the factory has
 * one, and otherwise has the generator rebuild its cached material property and charts each of
 * that property's variable tables. The GraphingManager registry is shared with the generator.
 * UpdateGraphData writes the axis labels, title and chartable reference into it, so it must run
 * before AddVariablesToChart reads them. AddVariablesToChart creates the chart on first use and
 * keeps one curve per dependent variable, reusing existing curves on later updates.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Graphics.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Graphics.Data;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.GraphGeneration;


namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary>
    /// This class is responsible for updating the current EngineeringData Project XYChart for AUTODYN. AUTODYN has more requirements
    /// when updating the charts and hence providing this plugin functionality.
    /// </summary>
    public class AutoDynChartPlugin : Melmedex.EngineeringData.GraphGeneration.ChartPluginBase
    {
        #region IChartPlugin Members

        public override void UpdateChart(IFullContext context, SourceKey sourceKey)
        {
            // The generator is looked up and null-checked before the forwarding test, so a missing
            // generator throws even when a forwarded plugin exists for the key.
            var MPkey = GetMPKeyFromSourceKey(context, sourceKey);
            var graphDataGenerator = FindGraphDataGenerator(MPkey);
            if (graphDataGenerator == null)
                throw new Exception("Cannot find chart generator for source key:" + sourceKey);
            if (_factory.HasForwardedGenerator(MPkey))
            {
                _factory.GetForwardedChartPlugin(MPkey).UpdateChart(context, sourceKey);
                return;
            }

            // This returns the data that was used to generate the GraphabeData, which is GraphDatabase.GetGeneratedData for AutoDyn
            // and is created in UpdateGraphData.
            var generatedPropert = graphDataGenerator.UpdateGraphData(context, sourceKey) as Melmedex.EngineeringData.Material.IMaterialProperty;
            // Fetched after UpdateGraphData, because on the first call that method creates the
            // registry's chartable data reference.
            var registry = GraphingManager.Instance.GetRegistry(sourceKey);

            // This requests the render styles for the variables of the material property.
            graphDataGenerator.GetVariableStyles(context, registry.ChartableDataReference);

            // A null property means UpdateGraphData rejected the source type or could not bind the
            // cached chart data, and the chart is left untouched.
            if (generatedPropert != null)
            {
                registry.ClearFlagMap();
                // Tables are not removed by CleanChartedProperty (only their rows are), so the
                // same tables are revisited on every update and their curves are rebound.
                for (int i=0; i < generatedPropert.MaterialPropertyDatas.Count; i++)
                {
                    IVariableTable varTable = generatedPropert.MaterialPropertyDatas.Get(i);
                    AddVariablesToChart(context, sourceKey, varTable);
                }
            }
        }



        /// <summary>
        /// Builds or updates one curve per dependent variable of the table, plotted against the
        /// primary independent variable.
        /// </summary>
        protected List<DataReference> AddVariablesToChart(IFullContext context, SourceKey sourceKey, IVariableTable generatedData)
        {
            List<DataReference> dataReferences = new List<DataReference>();
            var dependents = generatedData.Dependents;
            var independents = generatedData.Independents;
            var primaryIndependent = generatedData.PrimaryIndependent;
            var graphDataGenerator = FindGraphDataGenerator(context, sourceKey);
            var registry = GraphingManager.Instance.GetRegistry(sourceKey);
            List<VariableStyle> varStyles = graphDataGenerator.GetVariableStyles(context, registry.ChartableDataReference);

            // A table with no primary independent or with more than one independent adds no
            // curves.
            if (primaryIndependent != null && independents.Count <= 1) // Only handle one independent for now...
            {
                // create chart and curves with this style
                for (int i = 0; i < dependents.Count; i++)
                {
                    IDataVariable dependent = dependents.Get(i);
                    // Dependents beyond the style list fall back to the first style; for example,
                    // with three dependents and two styles, the third dependent is drawn with
                    // style 0.
                    VariableStyle varStyle = varStyles[0];
                    if (i < varStyles.Count)
                    {
                        varStyle = varStyles[i];
                    }
                    string varyName = Locale.LocalizeString(dependent.TypeName);
                    // An empty registry label or title falls back to names derived from the
                    // variables and the table; the compaction EOS generators set the x label to
                    // "Density" and the title to "Compaction EOS".
                    string xAxisLabel = registry.xAxisLabel == string.Empty ? Locale.GetDisplayVariableName(primaryIndependent.TypeName) : Locale.LocalizeString(registry.xAxisLabel);
                    string yAxisLabel = registry.yAxisLabel == string.Empty ? varyName : registry.yAxisLabel;
                    string chartTitle = registry.Title == string.Empty ? LocaleHelper.GetFullDisplayNameForVariableTable(generatedData) : Locale.LocalizeString(registry.Title);

                    DataReference propDataRef = DataModel.Addin.GetPropertyDataDataReference(generatedData);
                    DataReference primRef = DataModel.Addin.GetVariableDataReference(primaryIndependent);
                    DataReference depRef = DataModel.Addin.GetVariableDataReference(dependent);

                    // Locks are suspended while chart and curve commands run, and only the
                    // container write lock below is taken explicitly.
                    using (LockHelper.SuspendLocks(context))
                    {
                        // The chart is created once per registry, so its title and axis labels
                        // come from the first dependent charted and are not refreshed on later
                        // updates.
                        if (registry.Chart == null)
                        {
                            registry.SetChart(context, CreateXYChart.InvokeAndWait(context,
                                                                                "EngData Chart",
                                                                                chartTitle,
                                                                                xAxisLabel,
                                                                                yAxisLabel));
                        }
                        // Curves are keyed by the localized dependent name, so two dependents that
                        // localize to the same name share one curve, and the later one rebinds it.
                        string key = varyName;
                        DataReference associatedCurve = registry.GetAssociatedChartCurve(key);
                        if (associatedCurve == null)
                        {
                            // The primary independent reference is passed without a null check; it
                            // is non-null here because of the guard above.
                            associatedCurve = AddVariableXYToChart.InvokeAndWait(context, registry.Chart,
                                                                                 primRef, // The autodyn version of engData doesn't use the null test 
                                                                                 depRef,
                                                                                 varyName,
                                                                                 varStyle.VarStyle);

                            registry.AddAssociatedChartCurve(key, associatedCurve);

                            // The render style is applied only when the curve is first created;
                            // later updates keep whatever style the curve already has.
                            SetRenderStyle.InvokeAndWait(context, associatedCurve,
                                varStyle.LineStyle,
                                varStyle.DotStyle,
                                varStyle.FillStyle,
                                varStyle.LineColors,
                                varStyle.FillColors,
                                varStyle.OutlineColors,
                                varStyle.NumColorBands,
                                varStyle.GradientAxis,
                                varStyle.Smoothing,
                                varStyle.BarWidth,
                                varStyle.BarOffset,
                                varStyle.LineWidth,
                                varStyle.SymbolSize,
                                varStyle.ComponentSortAxis,
                                varStyle.ShowLinearInterpolation);
                        }
                        else
                        {
                            // AUTODYN has their own version of SetCurveXYVariables that does not perform the null check on primaryIndependent 
                            registry.SetCurveXYVariables(context, associatedCurve, primRef, depRef);
                        }

                        // The chart container is write-locked while dead curves are removed from
                        // the registry and the chart is marked non-persistent.
                        using (LockHelper.ContainerWriteLock(context, registry.Chart.Container))
                        {
                            ChartBase chart = context.Project.TryBind<ChartBase>(registry.Chart);
                            if (chart != null)
                            {
                                ChartPluginBase.RemoveDeadCurvesFromRegistry(chart, registry);
                                chart.IsPersistent = false;
                            }
                        }
                    }
                }
            }
            return dataReferences;

        }

        #endregion
    }
}
