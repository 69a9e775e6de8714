// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Puts a GUI operation on a toolbar.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class ToolbarButtonAttribute : Attribute
    {
        public ToolbarButtonAttribute() { }
        public ToolbarButtonAttribute(string name) { Name = name; }
        public string Name { get; private set; }
        public float Priority { get; set; }
        public string ToolTipText { get; set; }
    }
}
