// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>The operation is shown where an entity of the type is selected.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class ToggleVisibilityEntityTypeAttribute : Attribute
    {
        public ToggleVisibilityEntityTypeAttribute(string entityType) { EntityType = entityType; }

        public string EntityType { get; private set; }
    }
}
