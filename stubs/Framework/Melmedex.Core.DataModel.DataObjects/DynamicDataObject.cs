// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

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

        /// <summary>A copy of this object, with its values, in another container.</summary>
        internal DynamicDataObject CopyInto(DataObjectContainer target)
        {
            var copy = new DynamicDataObject(new ParameterAdapterTypeSpec(spec, target), BaseName);
            foreach (KeyValuePair<string, object> value in values) copy.values[value.Key] = value.Value;
            return copy;
        }

        public override TypeSpec TypeSpec { get { return spec; } }

        internal object GetValue(string property)
        {
            spec.GetMember(property);
            object value;
            return values.TryGetValue(property, out value) ? value : null;
        }

        /// <summary>Sets the member; a number set as the value of a quantity becomes a quantity without unit.</summary>
        internal void SetValue(string property, object value)
        {
            spec.GetMember(property);
            if (property == "Value" && spec.ValueType == typeof(Quantity) && value is double) value = new Quantity((double)value, string.Empty);
            values[property] = value;
        }
    }
}
