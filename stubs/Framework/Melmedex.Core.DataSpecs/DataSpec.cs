// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>The description of one property of a dynamic data object: its value type, default and usage.</summary>
    public partial class DataSpec
    {
        public DataSpec(Type valueType)
        {
            ValueType = valueType;
            Properties = new System.Collections.Generic.Dictionary<string, object>();
        }

        /// <summary>Further properties of the spec, such as Min and Max.</summary>
        public System.Collections.Generic.Dictionary<string, object> Properties { get; private set; }

        public Type ValueType { get; private set; }
        public object Default { get; set; }
        public SpecUsage Usage { get; set; }
    }
}
