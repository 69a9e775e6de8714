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
        }

        public Type ValueType { get; private set; }
        public object Default { get; set; }
        public SpecUsage Usage { get; set; }
    }
}
