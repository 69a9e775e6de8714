// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>The operation is shown where an object of the type is selected.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class ToggleVisibilityAttribute : Attribute
    {
        public ToggleVisibilityAttribute(Type type) { Type = type; }

        public Type Type { get; private set; }
    }
}
