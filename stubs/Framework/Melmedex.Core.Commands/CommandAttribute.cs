// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks an ICommand class; the command manager registers it under Name, Namespace.Name and DeprecatedAlias.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class CommandAttribute : Attribute
    {
        public CommandAttribute() { }
        public CommandAttribute(string name) { Name = name; }
        public string Name { get; set; }
        public string Namespace { get; set; }
        public string DeprecatedAlias { get; set; }
        public ExposureLevel Exposure { get; set; }
    }
}
