// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>Names the entity type of a DataObject class; data references carry that name as their Type.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class DataEntityAttribute : Attribute
    {
        public DataEntityAttribute(string name) { Name = name; }
        public string Name { get; private set; }
        public string JournalVariableName { get; set; }
        public string DeprecatedAlias { get; set; }
        public ExposureLevel Exposure { get; set; }
        public SpecUsage Usage { get; set; }
    }
}
