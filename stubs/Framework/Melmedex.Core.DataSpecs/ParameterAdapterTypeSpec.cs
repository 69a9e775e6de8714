// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Reflection;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a ParameterAdapter: an entity whose "Value" member of the given type a parameter can drive.</summary>
    public partial class ParameterAdapterTypeSpec : DataEntitySpec
    {
        public ParameterAdapterTypeSpec(Type valueType, DataObjectContainer container) : base("ParameterAdapter")
        {
            DataSpec value = SpecFactory.CreateDataSpec(valueType);
            value.IsParameterizable = true;
            AddMember("Value", value);
        }

        /// <summary>Sets a property (Label, Group, ...) of the "Value" member's spec by name.</summary>
        public void SetValueSpecProperty(string property, object value)
        {
            PropertyInfo info = typeof(DataSpec).GetProperty(property);
            if (info == null) throw new MissingMemberException(typeof(DataSpec).Name, property);
            info.SetValue(GetMember("Value"), value, null);
        }
    }
}
