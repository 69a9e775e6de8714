// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>Marks a DataObject member as a property of the data model: the project reads and writes it by name.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Enum)]
    public partial class SpecAttribute : Attribute
    {
        public SpecAccess Access { get; set; }
        public ExposureLevel Exposure { get; set; }
        /// <summary>Whether the project keeps the member when saved: so unless marked otherwise.</summary>
        public bool IsPersistent { get; set; } = true;
        public bool IsParameterizable { get; set; }
        public SpecUsage Usage { get; set; }
        public Type SpecType { get; set; }
    }
}
