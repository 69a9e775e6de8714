// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Graphics.Data;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The chart plug-ins of Engineering Data and the chart registry of each source key.</summary>
    public class GraphingManager
    {
        private static readonly GraphingManager _instance = new GraphingManager();
        private readonly List<IChartPlugin> _plugins = new List<IChartPlugin>();
        private readonly List<GraphDataFactory> _factories = new List<GraphDataFactory>();
        private readonly Dictionary<SourceKey, GraphGeneratorRegistry> _registries = new Dictionary<SourceKey, GraphGeneratorRegistry>();
        private readonly Dictionary<SourceKey, IChartPlugin> _keyPlugins = new Dictionary<SourceKey, IChartPlugin>();

        public static GraphingManager Instance { get { return _instance; } }

        /// <summary>Adds a chart plug-in, asked in the order of registration; the graph data classes of its assembly
        /// become its factory's.</summary>
        public void RegisterChartPlugin(IChartPlugin plugin)
        {
            GraphDataFactory factory = new GraphDataFactory(plugin.GetType().Assembly);
            plugin.SetGraphDataFactory(factory);
            lock (_registries)
            {
                _plugins.Add(plugin);
                _factories.Add(factory);
            }
        }

        /// <summary>The registry of the key; the first request creates it, and so does a request after its chart or
        /// chart data left the project (such as with the project it was made in). A registry it creates has its chart
        /// ("Registry will guarantee that there's a valid Chart object", as the chart controller reads it): the key's
        /// plug-in makes it, unless the request comes from that making itself.</summary>
        public GraphGeneratorRegistry GetRegistry(SourceKey sourceKey)
        {
            if (sourceKey == null)
                return null;
            GraphGeneratorRegistry registry;
            lock (_registries)
            {
                if (_registries.TryGetValue(sourceKey, out registry) && (registry.Chart == null || registry.Chart.IsAlive)
                    && (registry.ChartableDataReference == null || registry.ChartableDataReference.IsAlive))
                    return registry;
                _registries[sourceKey] = registry = new GraphGeneratorRegistry();
                if (_generating.Contains(sourceKey))
                    return registry;
            }
            Addin.Graphing.CreateGraphCommand.DoCreateGraph(Melmedex.Core.Commands.CurrentContext.AsCommandContext, sourceKey);
            return registry;
        }

        /// <summary>The keys whose charts are being made.</summary>
        private readonly HashSet<SourceKey> _generating = new HashSet<SourceKey>();

        /// <summary>Marks the key's chart as being made until the result is disposed.</summary>
        internal System.IDisposable Generating(SourceKey sourceKey)
        {
            lock (_registries)
                if (!_generating.Add(sourceKey))
                    return new Generation(null, null);
            return new Generation(this, sourceKey);
        }

        private sealed class Generation : System.IDisposable
        {
            private readonly GraphingManager _manager;
            private readonly SourceKey _key;

            public Generation(GraphingManager manager, SourceKey key) { _manager = manager; _key = key; }

            public void Dispose()
            {
                if (_manager != null)
                    lock (_manager._registries)
                        _manager._generating.Remove(_key);
            }
        }

        public GraphGeneratorRegistry GetRegistryByChart(DataReference chart, out SourceKey sourceKey)
        {
            lock (_registries)
            {
                KeyValuePair<SourceKey, GraphGeneratorRegistry> found = _registries.FirstOrDefault(r => Equals(r.Value.Chart, chart));
                sourceKey = found.Key;
                return found.Value;
            }
        }

        /// <summary>The charts of all registries.</summary>
        public List<DataReference> Charts
        {
            get { lock (_registries) return _registries.Values.Where(r => r.Chart != null).Select(r => r.Chart).ToList(); }
        }

        /// <summary>The source keys of the data: asked of the plug-ins that can chart it, or, without createNew, those
        /// already registered for it.</summary>
        public List<SourceKey> GetSourceKeysForSourceData(IProtectedContext context, DataReference sourceData, bool createNew)
        {
            List<SourceKey> keys = new List<SourceKey>();
            if (!createNew)
            {
                lock (_registries)
                    keys.AddRange(_registries.Keys.Where(k => Equals(k.SourceData, sourceData) || Equals(DataModel.Addin.GetParentRelation(k.SourceData), sourceData)));
                return keys;
            }
            foreach (IChartPlugin plugin in _plugins.ToList())
            {
                if (!plugin.CanChart(context, sourceData))
                    continue;
                foreach (SourceKey key in plugin.GetSourceKeys(context, sourceData))
                {
                    lock (_registries)
                        if (!_keyPlugins.ContainsKey(key))
                            _keyPlugins[key] = plugin;
                    if (!keys.Contains(key))
                        keys.Add(key);
                }
                break;
            }
            return keys;
        }

        /// <summary>The plug-in that gave the key, else the first that can chart its data.</summary>
        internal IChartPlugin GetChartPlugin(IProtectedContext context, SourceKey sourceKey)
        {
            lock (_registries)
            {
                IChartPlugin plugin;
                if (_keyPlugins.TryGetValue(sourceKey, out plugin))
                    return plugin;
            }
            return _plugins.ToList().FirstOrDefault(p => p.CanChart(context, sourceKey.SourceData));
        }

        /// <summary>Drops the registries whose source data has left the project.</summary>
        public void RefreshSourceKeys(IProtectedContext context, DataReference changed)
        {
            lock (_registries)
                foreach (SourceKey dead in _registries.Keys.Where(k => !k.SourceData.IsAlive).ToList())
                {
                    _registries.Remove(dead);
                    _keyPlugins.Remove(dead);
                }
        }

        /// <summary>Sets the ranges of the chart's automatically scaled axes to the extent of its curves' data.</summary>
        public void UpdateChartRanges(IProtectedContext context, DataReference chart)
        {
            SourceKey key;
            GraphGeneratorRegistry registry = GetRegistryByChart(chart, out key);
            ChartXY xy = context.Project.TryBind<ChartXY>(chart);
            if (registry == null || xy == null)
                return;
            ChartRanges ranges = new ChartRanges();
            foreach (DataReference curve in xy.Variables.Where(c => c.IsAlive))
            {
                VariableXY variables = context.Project.Bind<VariableXY>(curve);
                Extend(context, variables.XVariable, ref ranges.xMin, ref ranges.xMax);
                Extend(context, variables.YVariable, ref ranges.yMin, ref ranges.yMax);
            }
            registry.EDChartRanges.xMin = ranges.xMin;
            registry.EDChartRanges.xMax = ranges.xMax;
            registry.EDChartRanges.yMin = ranges.yMin;
            registry.EDChartRanges.yMax = ranges.yMax;
            SetAutoRange(context, xy.XAxis, ranges.xMin, ranges.xMax);
            SetAutoRange(context, xy.YAxis, ranges.yMin, ranges.yMax);
        }

        private static void Extend(IProtectedContext context, DataReference variable, ref double min, ref double max)
        {
            IDataVariable data = variable == null || !variable.IsAlive ? null : context.Project.TryBind<IDataVariable>(variable);
            if (data == null || data.DatumColl.Count == 0)
                return;
            min = double.IsNaN(min) ? data.MinValue : System.Math.Min(min, data.MinValue);
            max = double.IsNaN(max) ? data.MaxValue : System.Math.Max(max, data.MaxValue);
        }

        private static void SetAutoRange(IProtectedContext context, DataReference axisReference, double min, double max)
        {
            AxisContinuous axis = context.Project.TryBind<AxisContinuous>(axisReference);
            if (axis != null && axis.AutoScale && !double.IsNaN(min))
            {
                axis.RangeMin = min;
                axis.RangeMax = max;
            }
        }

        /// <summary>Gives each curve of the chart its registered title again.</summary>
        public void UpdateChartCurveLabels(IProtectedContext context, DataReference chart)
        {
            SourceKey key;
            GraphGeneratorRegistry registry = GetRegistryByChart(chart, out key);
            if (registry == null)
                return;
            foreach (KeyValuePair<string, DataReference> curve in registry.GetAssociatedChartCurves().Where(c => c.Value.IsAlive))
                context.Project.Bind<VariableXY>(curve.Value).DisplayText = curve.Key;
        }

        /// <summary>The properties whose charts are computed from the property of the key ([DependsOnProperty]).</summary>
        public List<MaterialPropertyKey> GetDependentProperties(MaterialPropertyKey key)
        {
            List<MaterialPropertyKey> dependents = new List<MaterialPropertyKey>();
            foreach (KeyValuePair<ImportGraphDataAttribute, System.Type> import in _factories.ToList().SelectMany(f => f.Imports))
                foreach (DependsOnPropertyAttribute dependsOn in import.Value.GetCustomAttributes(typeof(DependsOnPropertyAttribute), true))
                    if (dependsOn.TypeName == key.TypeName && (dependsOn.DefinitionMethod == "" || dependsOn.DefinitionMethod == key.DefinitionMethod)
                        && (dependsOn.Behavior == "" || dependsOn.Behavior == key.Behavior))
                    {
                        MaterialPropertyKey dependent = new MaterialPropertyKey(import.Key.TypeName, import.Key.DefinitionMethod, import.Key.Behavior, "");
                        if (!dependents.Any(d => new MaterialPropertyKeyComparer().Equals(d, dependent)))
                            dependents.Add(dependent);
                    }
            return dependents;
        }

        /// <summary>Puts the generated property into the graphing container in place of the key's earlier one; the
        /// curves show its variables.</summary>
        public DataReference UpdateGraphableDataObject(IFullContext context, SourceKey sourceKey, IMaterialProperty generated)
        {
            GraphGeneratorRegistry registry = GetRegistry(sourceKey);
            DataObjectContainer container = Addin.GraphingManager.GraphContainer;
            if (registry.ChartableDataReference != null && registry.ChartableDataReference.IsAlive)
                container.Remove(context.Project.GetDataObject(registry.ChartableDataReference));
            registry.ChartableDataReference = new MaterialPropertyDataObject(generated, container).GetDataReference();
            return registry.ChartableDataReference;
        }
    }
}
