// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>
    /// The type of a parameter adapter: a dynamic data object (entity type "ParameterAdapter") whose
    /// "Value" member holds the parameter's value, with further properties the add-in defines.
    /// </summary>
    public partial class ParameterAdapterTypeSpec : TypeSpec
    {
        private readonly Dictionary<string, DataSpec> members = new Dictionary<string, DataSpec>();

        public ParameterAdapterTypeSpec(Type valueType, DataObjectContainer container) : base(typeof(DynamicDataObject), "ParameterAdapter")
        {
            Container = container;
            ValueType = valueType;
            ValueSpecProperties = new Dictionary<string, object>();
            members["Value"] = new DataSpec("Value");
        }

        /// <summary>The same type for dynamic objects of another container.</summary>
        public ParameterAdapterTypeSpec(ParameterAdapterTypeSpec other, DataObjectContainer container) : this(other.ValueType, container)
        {
            foreach (KeyValuePair<string, DataSpec> member in other.members) members[member.Key] = member.Value;
            foreach (KeyValuePair<string, object> property in other.ValueSpecProperties) ValueSpecProperties[property.Key] = property.Value;
        }

        public Type ValueType { get; private set; }

        /// <summary>Properties of the value's spec, such as its quantity name.</summary>
        public Dictionary<string, object> ValueSpecProperties { get; private set; }

        public DataObjectContainer Container { get; private set; }

        public void DefineAdapterProperty(string name, DataSpec spec) { members[name] = spec; }

        public void SetValueSpecProperty(string name, object value) { ValueSpecProperties[name] = value; }

        public override DataSpec GetMember(string name)
        {
            DataSpec spec;
            if (!members.TryGetValue(name, out spec)) throw new KeyNotFoundException("ParameterAdapter has no member " + name + ".");
            return spec;
        }

        public bool Defines(string name) { return members.ContainsKey(name); }
    }
}
