// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>A data object whose members its type spec defines; the project reads and writes them by name.</summary>
    public partial class DynamicDataObject : DataObject
    {
        private readonly ParameterAdapterTypeSpec spec;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public DynamicDataObject(ParameterAdapterTypeSpec spec, string name) : base(name, spec.Container, spec.AbstractTypeString)
        {
            this.spec = spec;
        }

        public override TypeSpec TypeSpec { get { return spec; } }

        internal object GetValue(string property)
        {
            spec.GetMember(property);
            object value;
            return values.TryGetValue(property, out value) ? value : null;
        }

        internal void SetValue(string property, object value)
        {
            spec.GetMember(property);
            values[property] = value;
        }
    }
}
