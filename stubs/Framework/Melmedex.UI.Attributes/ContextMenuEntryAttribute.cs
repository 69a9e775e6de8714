// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Puts a GUI operation on the context menu.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class ContextMenuEntryAttribute : Attribute
    {
        public double Priority { get; set; }
        public bool IsDefault { get; set; }
    }
}
