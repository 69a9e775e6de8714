// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Shows the operation only while the selection holds an object of the type.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class ToggleVisibilityAttribute : Attribute
    {
        public ToggleVisibilityAttribute(Type selectionType) { SelectionType = selectionType; }

        public Type SelectionType { get; private set; }
    }
}
