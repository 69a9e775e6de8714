// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    /// <summary>The properties of a dynamic data object, by name.</summary>
    public partial class DataEntitySpec
    {
        public DataEntitySpec()
        {
            Members = new Dictionary<string, DataSpec>();
        }

        public Dictionary<string, DataSpec> Members { get; private set; }

        public void AddMember(string name, DataSpec spec)
        {
            Members[name] = spec;
        }

        /// <summary>Sets a property (Default, Usage, Min, Max...) of the spec of the "Value" member.</summary>
        public void SetValueSpecProperty(string property, object value)
        {
            DataSpec spec = Members["Value"];
            System.Reflection.PropertyInfo known = typeof(DataSpec).GetProperty(property);
            if (known != null)
                known.SetValue(spec, value, null);
            else
                spec.Properties[property] = value;
        }
    }
}
