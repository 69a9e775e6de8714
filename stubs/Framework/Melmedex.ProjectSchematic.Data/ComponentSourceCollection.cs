// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Collections;

namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>One source of a component: the upstream component, the data type it gives and the transfer's name.</summary>
    public class ComponentSource
    {
        public DataReference Component { get; set; }
        public string DataType { get; set; }
        public string Transfer { get; set; }
    }

    /// <summary>A component's sources, in groups (one list an input).</summary>
    public class ComponentSourceCollection
    {
        public List<List<ComponentSource>> Sources { get; } = new List<List<ComponentSource>>();

        /// <summary>The upstream components by the data type they give.</summary>
        public ReadOnlyDictionary<string, Set<DataReference>> ByDataType()
        {
            var byType = new Dictionary<string, Set<DataReference>>();
            foreach (ComponentSource source in Sources.SelectMany(s => s))
            {
                Set<DataReference> components;
                if (!byType.TryGetValue(source.DataType, out components))
                    byType[source.DataType] = components = new Set<DataReference>();
                components.Add(source.Component);
            }
            return new ReadOnlyDictionary<string, Set<DataReference>>(byType);
        }
    }
}
