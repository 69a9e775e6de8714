// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Puts a GUI operation on the context menu.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class ContextMenuAttribute : Attribute
    {
        public float Priority { get; set; }
    }
}
