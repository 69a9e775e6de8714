// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>A data object whose properties come from a spec made at run time; each starts at its default (a list or dictionary without one, empty).</summary>
    public partial class DynamicDataObject : DataObject
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public DynamicDataObject(DataEntitySpec spec, string name, DataObjectContainer container) : base(name, container)
        {
            Spec = spec;
            if (GetType() == typeof(DynamicDataObject)) SetEntityType(spec.TypeName);
            foreach (KeyValuePair<string, DataSpec> member in spec.Members)
                _values[member.Key] = member.Value.NewValue();
        }

        public DataEntitySpec Spec { get; private set; }

        public DataEntitySpec TypeSpec
        {
            get { return Spec; }
        }

        public bool HasDynamicProperty(string name)
        {
            return Spec.Members.ContainsKey(name) || _values.ContainsKey(name);
        }

        public object GetDynamicProperty(string name)
        {
            return GetPropertyValue(name);
        }

        public void SetDynamicProperty(string name, object value)
        {
            // A number set as a quantity's value becomes a quantity without unit.
            if (value is double && Spec.Members[name].ValueType == typeof(Quantity)) value = new Quantity((double)value, string.Empty);
            _values[name] = value;
        }

        /// <summary>A data object whose members are made at run time (a parameter adapter, for one), starting with none.</summary>
        protected DynamicDataObject(string name, DataObjectContainer container) : this(new DataEntitySpec(), name, container) { }
    }
}
