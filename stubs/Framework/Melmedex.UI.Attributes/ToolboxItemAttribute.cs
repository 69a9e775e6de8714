// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>The operation is offered in the toolbox under a category.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class ToolboxItemAttribute : Attribute
    {
        public ToolboxItemAttribute(string category) { Category = category; }

        public string Category { get; private set; }

        public float Priority { get; set; }
    }
}
