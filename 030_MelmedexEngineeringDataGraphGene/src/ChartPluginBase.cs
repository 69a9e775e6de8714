using System;
using System.Collections.Generic;

using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.GraphGeneration
{
    /// <summary>
    /// This is the base class for the chart generators.
    /// Note that all code in here needs to be Thread safe.
    /// </summary>
    public class ChartPluginBase : IChartPlugin
    {
        /// <summary>
        /// List of generators, indexed by type and name.
        /// </summary>
        private Dictionary<MaterialPropertyKey, IGraphData2> _generators = new Dictionary<MaterialPropertyKey, IGraphData2>(new MaterialPropertyKeyComparer());

        /// <summary>
        /// Set through SetGraphDataFactory; every method that looks up or creates a generator needs
        /// it set first.
        /// </summary>
        protected GraphDataFactory _factory;

        /// <summary>
        /// Decide if we can chart the Data.
        /// </summary>
        /// <param name="context"> The context</param>
        /// <param name="drSourceData">Data reference for the source of the data.</param>
        /// <returns>true if we can chart the data.</returns>
        public virtual bool CanChart(IProtectedContext context, DataReference drSourceData)
        {
            // Stays null for any other source type, and that null key is passed to HasGenerator as
            // is.
            MaterialPropertyKey key = null;
            // If the source data is a MaterialProperty, then get the first MaterialPropertyData from it.
            if (drSourceData.Type == "MaterialProperty")
            {
                // TryBind may give null here, and the key is then built from that null value.
                IMaterialProperty mp = context.Project.TryBind<IMaterialProperty>(drSourceData);
                key = MaterialPropertyKey.NewKey(mp);
            }
            else if (drSourceData.Type == "MaterialPropertyData")
            {
                IVariableTable vTable = context.Project.Bind<IVariableTable>(drSourceData);
                key = MaterialPropertyKey.NewKey(vTable);
            }
            else if (drSourceData.Type == "CurveFit")
            {
                //First, bind this curve fit data to IMaterialPropertyData
                var srcRef = CurveFitManager.Instance.GetSourceDataFromCurveFit(drSourceData);
                IMaterialPropertyData mpData = context.Project.Bind<IMaterialPropertyData>(srcRef);
                key = MaterialPropertyKey.NewKey(mpData);
            }
            // Only checks that the factory knows a generator for the key; no generator is created
            // or cached here.
            return _factory.HasGenerator(key);
        }

        public virtual List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
        {
            // First get a list of keys,

            // Get all the MaterialPropertyData keys associated with the MaterialProperty
            List<MaterialPropertyKey> keys = new List<MaterialPropertyKey>();
            // A MaterialProperty contributes one key per MaterialPropertyData it owns, so it can
            // produce several keys.
            if (drSourceData.Type == "MaterialProperty")
            {
                IMaterialProperty mp = context.Project.TryBind<IMaterialProperty>(drSourceData);
                if (mp != null)
                {
                    foreach (IMaterialPropertyData propData in mp.MaterialPropertyDatas)
                    {
                        DataReference propDataReference = DataModel.Addin.GetPropertyDataDataReference(propData);
                        IVariableTable vtable = context.Project.Bind<IVariableTable>(propDataReference);
                        keys.Add(MaterialPropertyKey.NewKey(vtable));
                    }
                }
            }
            else if (drSourceData.Type == "MaterialPropertyData")
            {
                IVariableTable vtable = context.Project.Bind<IVariableTable>(drSourceData);
                keys.Add(MaterialPropertyKey.NewKey(vtable));
            }
            else if (drSourceData.Type == "CurveFit")
            {
                //First, bind this curve fit data to IMaterialPropertyData
                var srcRef = CurveFitManager.Instance.GetSourceDataFromCurveFit(drSourceData);
                IMaterialPropertyData mpData = context.Project.Bind<IMaterialPropertyData>(srcRef);
                keys.Add(MaterialPropertyKey.NewKey(mpData));
            }

            // Get a list of source keys
            List<SourceKey> sKeys = new List<SourceKey>();
            foreach (MaterialPropertyKey key in keys)
            {
                // Creates and caches a generator on first use, so this loop can add entries to
                // _generators.
                IGraphData2 gData = FindGraphDataGenerator(key);
                if (gData != null)
                {
                    List<SourceKey> tKeys = null;
                    // A forwarded key takes its source keys from the forwarded plugin and skips
                    // the local generator entirely.
                    if (_factory.HasForwardedGenerator(key))
                    {
                        //This generator redirects requests to the overridden generator.
                        tKeys = _factory.GetForwardedChartPlugin(key).GetSourceKeys(context, drSourceData);
                        foreach (SourceKey skey in tKeys)
                        {
                            // Source keys are collected without duplicates across all generators,
                            // keeping first-seen order.
                            if (!sKeys.Contains(skey))
                            {
                                sKeys.Add(skey);
                            }
                        }
                        //Don't call the forwarded method.
                        continue;
                    }
                    tKeys = gData.GetSourceKeys(context, drSourceData);

                    foreach (SourceKey skey in tKeys)
                    {
                        if (!sKeys.Contains(skey))
                        {
                            sKeys.Add(skey);
                        }
                    }
                }
            }
            return sKeys;
        }

        public virtual GraphValidationType GetValidationType(IFullContext context, SourceKey sourceKey)
        {
            // Throws for MaterialProperty sources and returns null for unknown types, and a null
            // key makes the check below throw.
            MaterialPropertyKey key = GetMPKeyFromSourceKey(context, sourceKey);
            IGraphData2 generator = FindGraphDataGenerator(key);
            if (generator == null)
            {
                throw new Exception("Chart generator not found.");
            }
            // Forwarding is checked only after a local generator is found, so a forwarded key
            // still needs the factory to create one.
            if (_factory.HasForwardedGenerator(key))
            {
                return _factory.GetForwardedChartPlugin(key).GetValidationType(context, sourceKey);
            }
            return generator.GetValidationType(context, sourceKey);
        }

        /// <summary>
        /// Inject the chart generator factory into the plugin.
        /// </summary>
        public virtual void SetGraphDataFactory(GraphDataFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// Update the chart - just based on the source key. One major use of this is
        /// for expression driven curves.
        /// </summary>
        /// <param name="context"> The context</param>
        /// <param name="sourceKey">
        /// The registry key to update the graph.
        /// </param>
        public virtual void UpdateChart(IFullContext context, SourceKey sourceKey)
        {
            // Same lookup order as GetValidationType: resolve the key, require a generator, then
            // defer to any forwarded plugin.
            MaterialPropertyKey key = GetMPKeyFromSourceKey(context, sourceKey);
            IGraphData2 generator = FindGraphDataGenerator(key);
            if (generator == null)
            {
                throw new Exception("Cannot find chart generator for source key:" + sourceKey);
            }
            if (_factory.HasForwardedGenerator(key))
            {
                _factory.GetForwardedChartPlugin(key).UpdateChart(context, sourceKey);
                return;
            }

            // UpdateGraphData's result is cast to IMaterialProperty; any other result becomes null
            // and the loop below throws.
            IMaterialProperty mProp = generator.UpdateGraphData(context, sourceKey) as IMaterialProperty;
            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);
            List<VariableStyle> styles = generator.GetVariableStyles(context, registry.ChartableDataReference);
            for (int index = 0; index < mProp.MaterialPropertyDatas.Count; ++index)
            {
                IVariableTable ivt = mProp.MaterialPropertyDatas.Get(index);
                // Curves past the end of the style list reuse the first style, e.g. 2 styles for 4
                // tables give styles 0, 1, 0, 0; an empty style list throws here.
                VariableStyle style = styles[0];
                if (index < styles.Count)
                {
                    style = styles[index];
                }

                AddVariableToChart(context, sourceKey, ivt, style);
            }
        }

        /// <summary>
        /// Add an IVariableTable as a curve.
        /// </summary>
        /// <param name="context">A protected context.</param>
        /// <param name="sourceKey">The key of the source generator.</param>
        /// <param name="generatedData">The data source for the curve to add.</param>
        /// <param name="variableStyle">A style for the curve.</param>
        /// <returns>The data reference of the curve that was added. </returns>
        protected virtual DataReference AddVariableToChart(IFullContext context, SourceKey sourceKey, IVariableTable generatedData,
            VariableStyle variableStyle)
        {
            IVariableColl dependents = generatedData.Dependents;
            IVariableColl independents = generatedData.Independents;
            IDataVariable primaryIndependent = generatedData.PrimaryIndependent;
            var registry = Melmedex.EngineeringData.Commands.GraphingManager.Instance.GetRegistry(sourceKey);

            // Charts only tables with exactly one dependent, a primary independent and at most one
            // independent; any other shape returns null without touching the chart.
            if ((dependents.Count == 1) && (primaryIndependent != null) && (independents.Count <= 1))
            {
                IDataVariable dependentVar = dependents.Get(0);
                // A non-empty label or title stored in the registry overrides the one built from
                // the variable names.
                string xAxisLabel = registry.xAxisLabel == string.Empty ? Locale.GetDisplayVariableName(primaryIndependent.TypeName) : registry.xAxisLabel;
                string yAxisLabel = registry.yAxisLabel == string.Empty ? Locale.GetDisplayVariableName(dependentVar.TypeName) : registry.yAxisLabel;
                string title = registry.Title == string.Empty ? LocaleHelper.GetFullDisplayNameForVariableTable(generatedData) : registry.Title;

                DataReference chartProp = generatedData.GetPropertyDataDataReference();
                DataReference chartXVariable = primaryIndependent.GetVariableDataReference();
                DataReference chartYVariable = dependentVar.GetVariableDataReference();

                // Locks stay suspended while the chart and curve commands run, and are then
                // restored when this block ends.
                using (LockHelper.SuspendLocks(context))
                {
                    if (registry.Chart == null)
                    {
                        registry.SetChart(context, CreateXYChart.InvokeAndWait(context, "EngData Chart",
                            title, xAxisLabel, yAxisLabel, null));
                    }
                    // Add the curves to the chart.
                    DataReference curve = registry.GetAssociatedChartCurve(title);
                    if (curve == null)
                    {
                        curve = AddVariableXYToChart.InvokeAndWait(context, registry.Chart, chartXVariable, chartYVariable,
                             title, variableStyle.VarStyle);
                        registry.AddAssociatedChartCurve(title, curve);
                        SetRenderStyle.InvokeAndWait(context, curve,
                            variableStyle.LineStyle,
                            variableStyle.DotStyle,
                            variableStyle.FillStyle,
                            variableStyle.LineColors,
                            variableStyle.FillColors,
                            variableStyle.OutlineColors,
                            variableStyle.NumColorBands,
                            variableStyle.GradientAxis,
                            variableStyle.Smoothing,
                            variableStyle.BarWidth,
                            variableStyle.BarOffset,
                            variableStyle.LineWidth,
                            variableStyle.SymbolSize,
                            variableStyle.ComponentSortAxis,
                            variableStyle.ShowLinearInterpolation
                            );
                    }
                    else
                    {
                        registry.SetCurveXYVariables(context, curve, chartXVariable, chartYVariable);
                    }

                    // Takes the chart container write lock before pruning curves and marking the
                    // chart non-persistent.
                    using (LockHelper.ContainerWriteLock(context, registry.Chart.Container))
                    {
                        ChartBase chart = context.Project.TryBind<ChartBase>(registry.Chart);
                        if (chart != null)
                        {
                            // Drops registry entries whose curve the chart no longer holds, so
                            // later title lookups do not return removed curves.
                            ChartPluginBase.RemoveDeadCurvesFromRegistry(chart, registry);
                            chart.IsPersistent = false;
                        }
                    }
                    return curve;
                }
            }

            // Other wise return null.
            return null;
        }

        /// <summary>
        /// Find the generator for the input property.
        /// </summary>
        /// <param name="propertyKey">sub-key of property variable.</param>
        /// <returns>The generator for the property, creating a new generator if necessary.</returns>
        protected IGraphData2 FindGraphDataGenerator(MaterialPropertyKey propertyKey)
        {
            if (propertyKey == null)
            {
                return null;
            }
            lock (_generators)
            {
                if (_generators.ContainsKey(propertyKey))
                {
                    // Generators are cached per key through MaterialPropertyKeyComparer, so equal keys
                    // share one generator instance.
                    return _generators[propertyKey];
                }
                else
                {
                    // Create the generator if one is not found.
                    IGraphData2 gData = _factory.CreateGraphData(propertyKey);
                    _generators[propertyKey] = gData;
                    return gData;
                }
            }
        }

        /// <summary>
        /// Content should make this chart plugin more specific.
        /// This should throw an exception if the source is wrong form.
        /// You should probably override this function.
        /// </summary>
        /// <param name="context">Full context.</param>
        /// <param name="sourceKey">Source key.</param>
        protected virtual MaterialPropertyKey GetMPKeyFromSourceKey(IFullContext context, SourceKey sourceKey)
        {
            DataReference drSourceData = sourceKey.SourceData;
            // Source keys must point at MaterialPropertyData; a whole property is rejected with an
            // exception.
            if (drSourceData.Type == "MaterialProperty")
            {
                // Throw because we should not find these in
                // the source keys. They caused the problem of being "nebulous" in
                // the chart. Again, the source keys are supposed to refer to MaterialPropertyData.
                throw new Exception("We don't support properties: " + drSourceData.DataIdentifier);
            }
            else if (drSourceData.Type == "MaterialPropertyData")
            {
                IVariableTable vTable = context.Project.Bind<IVariableTable>(drSourceData);
                return MaterialPropertyKey.NewKey(vTable);
            }
            else if (drSourceData.Type == "CurveFit")
            {
                //First, bind this curve fit data to IMaterialPropertyData
                var srcRef = CurveFitManager.Instance.GetSourceDataFromCurveFit(drSourceData);
                IMaterialPropertyData mpData = context.Project.Bind<IMaterialPropertyData>(srcRef);
                return MaterialPropertyKey.NewKey(mpData);
            }
            // Any other source type gives a null key, which FindGraphDataGenerator turns into a
            // null generator.
            return null;

        }

        /// <summary>
        /// Method the will find the variable table associated with the
        /// data reference. This is quite generally all of the variable tables
        /// that are directly related to the material property for the data.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="sourceKey">
        /// The sourceKey.
        /// </param>
        /// <returns>
        /// The variable table generator for this source key
        /// </returns>
        protected virtual IGraphData2 FindGraphDataGenerator(IFullContext context, SourceKey sourceKey)
        {
            MaterialPropertyKey key = GetMPKeyFromSourceKey(context, sourceKey);
            return FindGraphDataGenerator(key);
        }

        /// <summary>
        /// Remove dead curves from the registry based based on what is in chartBase.
        /// </summary>
        /// <param name="chartBase">The chart.</param>
        /// <param name="registry">The registry associated with the chart.</param>
        public static void RemoveDeadCurvesFromRegistry(ChartBase chartBase, GraphGeneratorRegistry registry)
        {
            // Dead titles are collected first and removed after the loop, so the registry is not
            // changed while its curves are being read.
            List<string> deadCurves = new List<string>();
            List<KeyValuePair<string, DataReference>> curves = registry.GetAssociatedChartCurves();
            if (curves != null)
            {
                foreach (KeyValuePair<string, DataReference> dr in curves)
                {
                    bool isLive = false;
                    foreach (DataReference var in chartBase.Variables)
                    {
                        // A curve counts as live only if the chart still lists the same reference
                        // among its variables.
                        if (dr.Value == var)
                        {
                            isLive = true;
                            break;
                        }
                    }
                    if (!isLive)
                    {
                        deadCurves.Add(dr.Key);
                    }
                }
            }

            foreach (string removeMe in deadCurves)
            {
                registry.RemoveAssociatedChartCurve(removeMe);
            }
        }
    }
}
