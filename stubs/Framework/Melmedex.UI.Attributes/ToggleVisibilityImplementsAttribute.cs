// Stand-in of the host framework (see README): plain working replacement, written from its callers (018).
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Shows the operation only while the selection holds an object of a type deriving from or implementing the type.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class ToggleVisibilityImplementsAttribute : Attribute
    {
        public ToggleVisibilityImplementsAttribute(Type selectionType) { SelectionType = selectionType; }

        public Type SelectionType { get; private set; }
    }
}
