// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    public abstract partial class ApplicabilityFilterEvaluator
    {
        /// <summary>The specs and invalid properties an evaluation gives its entities.</summary>
        private sealed partial class Sandbox
        {
            private readonly Dictionary<DataReference, DataSpec> specs = new Dictionary<DataReference, DataSpec>();
            private readonly Dictionary<DataReference, HashSet<string>> invalid = new Dictionary<DataReference, HashSet<string>>();

            public IEnumerable<DataReference> GetEntities() { return entities; }

            public bool HasEntityState(DataReference entity) { return specs.ContainsKey(entity); }

            public void InitializeEntityState(DataReference entity, IQueryContext context)
            {
                specs[entity] = context.Project.GetDataObject(entity).TypeSpec;
                invalid[entity] = new HashSet<string>();
            }

            public void SetEntitySpec(DataReference entity, DataSpec spec) { specs[entity] = spec; }

            public void SetEntityPropertyInvalid(DataReference entity, string property)
            {
                HashSet<string> properties;
                if (!invalid.TryGetValue(entity, out properties)) invalid[entity] = properties = new HashSet<string>();
                properties.Add(property);
            }
        }
    }
}
