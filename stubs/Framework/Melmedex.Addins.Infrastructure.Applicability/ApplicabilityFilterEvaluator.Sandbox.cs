// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    public abstract partial class ApplicabilityFilterEvaluator
    {
        private sealed partial class Sandbox
        {
            /// <summary>The properties an evaluation marked invalid, by entity.</summary>
            public Dictionary<DataReference, HashSet<string>> InvalidProperties { get; } = new Dictionary<DataReference, HashSet<string>>();

            public void SetEntityPropertyInvalid(DataReference entity, string property)
            {
                HashSet<string> properties;
                if (!InvalidProperties.TryGetValue(entity, out properties)) InvalidProperties[entity] = properties = new HashSet<string>();
                properties.Add(property);
            }
        }
    }
}
