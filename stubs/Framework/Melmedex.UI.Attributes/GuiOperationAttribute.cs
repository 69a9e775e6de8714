// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Names a GUI operation: the text of its menu item.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class GuiOperationAttribute : Attribute
    {
        public GuiOperationAttribute(string name) { Name = name; }
        public string Name { get; set; }
        public string ImageName { get; set; }
    }
}
