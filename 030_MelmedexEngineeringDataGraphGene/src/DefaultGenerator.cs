using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Graphics.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.GraphGeneration
{
    /// <summary>
    /// A default variable table chart generator.
    /// </summary>
    public class DefaultGenerator : IChartPlugin
    {
        /// <summary>
        /// Decide if we can chart the Data.
        /// </summary>
        /// <param name="context"> The context</param>
        /// <param name="drSourceData">Data reference for the source of the data.</param>
        /// <returns>true if we can chart the data.</returns>
        public virtual bool CanChart(IProtectedContext context, DataReference drSourceData)
        {
            // Right now all table data can be chartable
            // GetSourceKeys redoes this choice.
            return true;
        }

        /// <summary>
        /// Return any graphable source keys
        /// </summary>
        /// <param name="context">Protected Context</param>
        /// <param name="drSourceData">Data Reference for which to get the source keys</param>
        /// <returns>Returns a list of source keys that the DefaultGenerator can graph</returns>
        public virtual List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
        {
            // Accepts either a MaterialProperty or a MaterialPropertyData; the two TryBind calls
            // below each match one of these kinds.
            List<SourceKey> keyList = new List<SourceKey>();

            // Get the material property from the dta reference
            IMaterialProperty matProp = (IMaterialProperty)context.Project.TryBind<IMaterialProperty>(drSourceData);

            // If the matProp is null this is probably due to drSourceData being a data reference to a material
            // property data instance
            if (matProp != null)
            {
                foreach (IMaterialPropertyData matPropData in matProp.MaterialPropertyDatas)
                {
                    DataReference mPropDataRef = DataModel.Addin.GetPropertyDataDataReference(matPropData);

                    // Check to see if the material property data instance has an independent variable
                    // Right now this implementation assumes that each GraphGeneratorRegistry
                    //     graphs the dependent variable vs. the Primary Independent -
                    //     independent variables defined / used by other variables are not charted by default.
                    if (matPropData.PrimaryIndependent != null &&
                        matPropData.Independents.Count == 0)
                    {
                        // The current materialPropertyData has no dependent set so return each dependent variable

                        //first child must be independent vars/ this is a current hardcoded base generator assumption that I'm not huge on 
                        foreach (IDataVariable var in matPropData.Dependents)
                        {
                            DataReference varDataRef = DataModel.Addin.GetVariableDataReference(var);
                            // For a property, the key points at each table's own data reference
                            // rather than at the property itself.
                            SourceKey newSourceKey = new SourceKey(mPropDataRef, varDataRef, false);
                            keyList.Add(newSourceKey);
                        }
                    }
                }
            }

            IMaterialPropertyData tProp = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
            // Check to see if the material property data instance has an independent variable
            // Right now this implementation assumes that each GraphGeneratorRegistry
            //     graphs the dependent variable vs. the Primary Independent -
            //     independent variables defined / used by other variables are not charted by default.
            if (tProp != null &&
                        tProp.PrimaryIndependent != null &&
                        tProp.Independents.Count == 0 && tProp.PrimaryIndependent.TypeName != "Index i") // Index data is excluded from charting
            {
                // The current materialPropertyData has no dependent set so return each dependent variable

                //first child must be independent vars/ this is a current hardcoded base generator assumption that I'm not huge on 
                foreach (IDataVariable var in tProp.Dependents)
                {
                    DataReference varDataRef = DataModel.Addin.GetVariableDataReference(var);
                    SourceKey newSourceKey = new SourceKey(drSourceData, varDataRef, false);
                    keyList.Add(newSourceKey);
                }
            }

            return keyList;
        }

        /// <summary>
        /// Returns the validation type of the list of source keys/graph generations associated with this Data Reference
        /// </summary>
        /// <param name="sourceKey">The source key of the curve.</param>
        public virtual GraphValidationType GetValidationType(IFullContext context, SourceKey sourceKey)
        {
            return GraphValidationType.Blue;
        }

        /// <summary>
        /// Inject the chart generator factory into the plugin.
        /// </summary>
        public virtual void SetGraphDataFactory(GraphDataFactory factory)
        {
        }

        /// <summary>
        /// Update the chart - just based on the source key. For this updates the chart for a
        /// given material property data. 
        /// </summary>
        /// <param name="context"> The context</param>
        /// <param name="sourceKey">
        /// The source key of the curve to graph.
        /// </param>
        public virtual void UpdateChart(IFullContext context, SourceKey sourceKey)
        {
            // Only MaterialProperty and MaterialPropertyData sources are charted here; curve fits
            // and other types return without changes.
            if (sourceKey == null || (sourceKey.SourceData.Type != "MaterialProperty" && sourceKey.SourceData.Type != "MaterialPropertyData"))
            {
                return;
            }

            //The registry contains the chart, associated chart curves and title strings for all
            //of the charts supported by the default graph generation implmentation.
            GraphGeneratorRegistry curRegistry = GraphingManager.Instance.GetRegistry(sourceKey);

            //Get the chart for the source data.
            DataReference chartRef = curRegistry.Chart;

            // Gets rid of any flags to update the units. See JIRA EDTW-2 this is done here broadly to ensure
            // flags get cleared, but should be looked at further for performance implications.
            curRegistry.ClearFlagMap();

            IMaterialPropertyData mp =
                (IMaterialPropertyData)context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            if (mp != null && mp.PrimaryIndependent != null)
            {
                IDataVariable dependent = (IDataVariable)context.Project.TryBind<IDataVariable>(sourceKey.DependentVariable);
                if (dependent != null)
                {
                    string dependentLabel = Locale.GetDisplayVariableName(dependent.TypeName);
                    string independentLabel = Locale.GetDisplayVariableName(mp.PrimaryIndependent.TypeName);

                    //If the x or y axis labels were explicitly specifed in the registry, we have
                    //to respect them and use them
                    string xLabel = curRegistry.xAxisLabel == string.Empty ? independentLabel : curRegistry.xAxisLabel;
                    string yLabel = curRegistry.yAxisLabel == string.Empty ? dependentLabel : curRegistry.yAxisLabel;

                    string title = curRegistry.Title == string.Empty ? LocaleHelper.GetFullDisplayNameForVariableTable(mp) : curRegistry.Title;

                    using (LockHelper.SuspendLocks(context))
                    {
                        // A chart and curve are built only when the registry has no chart yet; an
                        // existing chart is left as it is here.
                        if (chartRef == null)
                        {
                            DataReference cIndependent = mp.PrimaryIndependent.GetVariableDataReference();
                            DataReference cDependent = sourceKey.DependentVariable;
                            DataReference curve = curRegistry.GetAssociatedChartCurve(title);
                            if (curve == null)
                            {
                                // Create a new Scene every time we register.
                                // First create an empty scene.
                                chartRef = CreateXYChart.InvokeAndWait(context, "EngData Chart", title, xLabel, yLabel, null);
                                DataReference newCurve = AddVariableXYToChart.InvokeAndWait(context, chartRef, cIndependent, cDependent,
                                                                                  dependentLabel, VariableBase.VariableStyle.XY);
                                curRegistry.AddAssociatedChartCurve(title, newCurve);
                                VariableStyle style = VariableStyle.DefaultStyle.Clone;
                                SetRenderStyle.InvokeAndWait(context, newCurve,
                                 style.LineStyle,
                                 style.DotStyle,
                                 style.FillStyle,
                                 style.LineColors,
                                 style.FillColors,
                                 style.OutlineColors,
                                 style.NumColorBands,
                                 style.GradientAxis,
                                 style.Smoothing,
                                 style.BarWidth,
                                 style.BarOffset,
                                 style.LineWidth,
                                 style.SymbolSize,
                                 style.ComponentSortAxis,
                                 style.ShowLinearInterpolation);
                            }
                            else
                            {
                                curRegistry.SetCurveXYVariables(context, curve, cIndependent, cDependent);
                            }

                            if (chartRef != null)
                            using (LockHelper.ContainerWriteLock(context, chartRef.Container))
                            {
                                // After registering the chart for the entity data, re-save the chart as non-persistent property.
                                // This code can create a DataObject too, but IsPersistent does not apply to the creation.
                                ChartBase chart = context.Project.TryBind<ChartBase>(chartRef) as ChartBase;
                                if (chart != null)
                                {
                                    // Marks the chart non-persistent; this does not affect the
                                    // object that was just created.
                                    chart.IsPersistent = false;
                                }
                            }
                        }
                    }
                    // Interpolation runs even when chartRef is null, and UpdateInterpolation then
                    // does nothing.
                    DefaultGenerator.UpdateInterpolation(context,mp, chartRef);
                }
            }

            // Writes chartRef back to the registry even if it is still null after the steps above.
            curRegistry.SetChart(context, chartRef);
        }

        internal static void UpdateInterpolation(IProtectedContext context, IVariableTable propData, DataReference chartReference)
        {
            string interpolation = propData.GetQualifierActiveOptionByName("Interpolation");
            // Axes are changed only when an Interpolation option is set and a chart exists.
            if (!String.IsNullOrEmpty(interpolation) && chartReference != null)
            {
                // Any option other than "Log-Log", "Semi-Log" or "Linear" leaves both flags false,
                // so both axes become linear.
                bool logX = false, logY = false;
                if (interpolation == "Log-Log")
                {
                    logX = true;
                    logY = true;
                }
                if (interpolation == "Semi-Log")
                {
                    // "Semi-Log" makes only the x axis logarithmic.
                    logX = true;
                    logY = false;
                }
                if (interpolation == "Linear")
                {
                    logX = false;
                    logY = false;
                }

                DataReference mpDataDataReference = propData.GetPropertyDataDataReference();
                
                object xAxisReference = GetEntityPropertyQuery.InvokeAndWait(context, chartReference, "XAxis");
                if (xAxisReference != null)
                {   // Sets whether the X axis is logarithmic.
                    // Each axis is set only if the chart reports one under that property name.
                    SetEntityPropertyCommand.InvokeAndWait(context, (DataReference)xAxisReference, "Logarithmic", logX);
                }

                object yAxisReference = GetEntityPropertyQuery.InvokeAndWait(context, chartReference, "YAxis");
                if (yAxisReference != null)
                {
                    SetEntityPropertyCommand.InvokeAndWait(context, (DataReference)yAxisReference, "Logarithmic", logY);
                }
            }
            
        }

    }
}
