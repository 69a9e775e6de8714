// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks a command member that is filled from the invocation's arguments, by Name (the member's own name by default) or DeprecatedAlias.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public partial class ParameterAttribute : Attribute
    {
        public ParameterAttribute() { }
        public ParameterAttribute(string name) { Name = name; }
        public string Name { get; private set; }
        public string DeprecatedAlias { get; set; }
        public bool IsOptional { get; set; }
        public bool IsReturnValue { get; set; }
        public ExposureLevel Exposure { get; set; }
        public Type SpecType { get; set; }
    }
}
