// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DynamicDataObject
    {
        /// <summary>A parameter adapter (entity type "ParameterAdapter") in the spec's container.</summary>
        public DynamicDataObject(ParameterAdapterTypeSpec spec, string name) : base(name, spec.Container, "ParameterAdapter")
        {
            Spec = spec;
            foreach (KeyValuePair<string, DataSpec> member in spec.Members) _values[member.Key] = member.Value.Default;
        }

        /// <summary>A copy of this object (an adapter with its own spec, of its own type), with its values, in another container.</summary>
        internal DynamicDataObject CopyInto(DataObjectContainer target)
        {
            if (!(Spec is ParameterAdapterTypeSpec))
            {
                var same = (DynamicDataObject)System.Activator.CreateInstance(GetType(), Spec, BaseName, target);
                foreach (KeyValuePair<string, object> value in _values) same._values[value.Key] = value.Value;
                return same;
            }
            var spec = new ParameterAdapterTypeSpec(((ParameterAdapterTypeSpec)Spec).Members["Value"].ValueType, target);
            foreach (KeyValuePair<string, DataSpec> member in Spec.Members) spec.AddMember(member.Key, member.Value);
            var copy = GetType() == typeof(DynamicDataObject) ? new DynamicDataObject(spec, BaseName) : (DynamicDataObject)System.Activator.CreateInstance(GetType(), spec, BaseName, target);
            foreach (KeyValuePair<string, object> value in _values) copy._values[value.Key] = value.Value;
            return copy;
        }
    }
}
