// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DynamicDataObject
    {
        /// <summary>An object not yet in a container (DataObjectContainer.AddDataObject adds it).</summary>
        public DynamicDataObject(DataEntitySpec spec) : base(spec.TypeName)
        {
            Spec = spec;
            foreach (KeyValuePair<string, DataSpec> member in spec.Members)
                _values[member.Key] = member.Value.Default ?? (member.Value.ValueType.IsValueType ? Activator.CreateInstance(member.Value.ValueType) : null);
        }

        public DynamicDataObject(DataEntitySpec spec, DataObjectContainer container) : this(spec, null, container) { }

        /// <summary>Sets a member of the spec, or the display text every object has.</summary>
        public void SetProperty(string name, object value)
        {
            if (!Spec.Members.ContainsKey(name) && name != "DisplayText") throw new MissingMemberException(EntityType, name);
            _values[name] = value;
        }
    }
}
