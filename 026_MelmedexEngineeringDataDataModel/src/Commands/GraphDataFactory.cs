// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The graph data classes of one chart plug-in's assembly, found by their [ImportGraphData], and the chart
    /// plug-ins some of them hand their properties on to.</summary>
    public class GraphDataFactory
    {
        private readonly List<KeyValuePair<ImportGraphDataAttribute, Type>> _imports = new List<KeyValuePair<ImportGraphDataAttribute, Type>>();
        private readonly Dictionary<Type, IChartPlugin> _forwarded = new Dictionary<Type, IChartPlugin>();

        public GraphDataFactory(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes().Where(t => !t.IsAbstract && typeof(IGraphData2).IsAssignableFrom(t)))
                foreach (ImportGraphDataAttribute import in type.GetCustomAttributes(typeof(ImportGraphDataAttribute), false))
                    _imports.Add(new KeyValuePair<ImportGraphDataAttribute, Type>(import, type));
        }

        /// <summary>The graph data classes and the properties they chart.</summary>
        public IEnumerable<KeyValuePair<ImportGraphDataAttribute, Type>> Imports { get { return _imports; } }

        public bool HasGenerator(MaterialPropertyKey key)
        {
            return Find(key) != null;
        }

        public IGraphData2 CreateGraphData(MaterialPropertyKey key)
        {
            Type type = Find(key);
            return type == null ? null : (IGraphData2)Activator.CreateInstance(type, true);
        }

        public bool HasForwardedGenerator(MaterialPropertyKey key)
        {
            ImportGraphDataAttribute import = FindImport(key);
            return import != null && import.ChartPlugin != null;
        }

        /// <summary>The chart plug-in named by the property's [ImportGraphData], one for the factory.</summary>
        public IChartPlugin GetForwardedChartPlugin(MaterialPropertyKey key)
        {
            ImportGraphDataAttribute import = FindImport(key);
            if (import == null || import.ChartPlugin == null)
                return null;
            lock (_forwarded)
            {
                IChartPlugin plugin;
                if (!_forwarded.TryGetValue(import.ChartPlugin, out plugin))
                {
                    plugin = (IChartPlugin)Activator.CreateInstance(import.ChartPlugin);
                    plugin.SetGraphDataFactory(this);
                    _forwarded[import.ChartPlugin] = plugin;
                }
                return plugin;
            }
        }

        private Type Find(MaterialPropertyKey key)
        {
            ImportGraphDataAttribute import = FindImport(key);
            return import == null ? null : _imports.First(i => i.Key == import).Value;
        }

        /// <summary>The import of the key's type and definition whose qualifiers match the key's most closely.</summary>
        private ImportGraphDataAttribute FindImport(MaterialPropertyKey key)
        {
            if (key == null)
                return null;
            IQualifierColl qualifiers = QualifierCollHelper.CreateQualifierColl(key.QualifierColl);
            ImportGraphDataAttribute best = null;
            int bestScore = -1;
            foreach (ImportGraphDataAttribute import in _imports.Select(i => i.Key))
            {
                if (import.TypeName != key.TypeName || import.DefinitionMethod != key.DefinitionMethod
                    || (import.Behavior != "" && import.Behavior != key.Behavior))
                    continue;
                int score = Matches(import.Qualifiers, qualifiers);
                if (score > bestScore)
                {
                    best = import;
                    bestScore = score;
                }
            }
            return best;
        }

        /// <summary>How many of the import's qualifier choices the key holds (its first option where the key has none
        /// of that name); -1 where the key holds another choice.</summary>
        private static int Matches(string importQualifiers, IQualifierColl qualifiers)
        {
            int score = 0;
            foreach (IQualifier wanted in QualifierCollHelper.CreateQualifierColl(importQualifiers))
            {
                if (wanted.QualificationOptions.Count == 0)
                    continue;
                IQualifier held = qualifiers.GetByName(wanted.Name);
                string value = held != null ? held.Qualification : (string)wanted.QualificationOptions[0];
                if (value != wanted.Qualification)
                    return -1;
                score++;
            }
            return score;
        }
    }
}
