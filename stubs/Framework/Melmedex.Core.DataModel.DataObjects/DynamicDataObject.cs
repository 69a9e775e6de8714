// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>A data object of an entity type defined at run time (a DataEntitySpec): its properties are kept by name.</summary>
    public partial class DynamicDataObject : DataObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>An object not yet in a container (DataObjectContainer.AddDataObject adds it).</summary>
        public DynamicDataObject(DataEntitySpec spec) : base(spec.TypeName)
        {
            TypeSpec = spec;
            SetDefaults();
        }

        public DynamicDataObject(DataEntitySpec spec, DataObjectContainer container) : this(spec, null, container) { }

        public DynamicDataObject(DataEntitySpec spec, string name, DataObjectContainer container) : base(spec.TypeName)
        {
            TypeSpec = spec;
            SetDefaults();
            container.AddDataObject(this, name);
        }

        public DataEntitySpec TypeSpec { get; private set; }

        private void SetDefaults()
        {
            foreach (KeyValuePair<string, DataSpec> member in TypeSpec.Members)
                values[member.Key] = member.Value.Default ?? (member.Value.ValueType.IsValueType ? Activator.CreateInstance(member.Value.ValueType) : null);
        }

        internal override DataObject CopyInto(DataObjectContainer container)
        {
            DynamicDataObject copy = new DynamicDataObject(TypeSpec, BaseName, container);
            foreach (KeyValuePair<string, object> value in values) copy.values[value.Key] = value.Value;
            return copy;
        }

        public IEnumerable<string> PropertyNames { get { return values.Keys; } }

        public bool HasProperty(string name) { return TypeSpec.HasMember(name) || values.ContainsKey(name); }

        public object GetProperty(string name)
        {
            object value;
            if (values.TryGetValue(name, out value)) return value;
            throw new MissingMemberException(EntityType, name);
        }

        /// <summary>Sets a member of the spec, or the display text every object has.</summary>
        public void SetProperty(string name, object value)
        {
            if (!TypeSpec.HasMember(name) && name != "DisplayText") throw new MissingMemberException(EntityType, name);
            values[name] = value;
        }
    }
}
