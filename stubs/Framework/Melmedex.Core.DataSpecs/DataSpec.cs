// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>Describes one member of an entity spec built at run time: its value type and how it is shown.</summary>
    public partial class DataSpec
    {
        public DataSpec(Type valueType) { ValueType = valueType; }

        public Type ValueType { get; private set; }
        public string Label { get; set; }
        public string Group { get; set; }
        public SpecAccess Access { get; set; }
        public SpecUsage Usage { get; set; }
        public ExposureLevel Exposure { get; set; }
        public bool IsParameterizable { get; set; }
        public object Default { get; set; }
    }
}
