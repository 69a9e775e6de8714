// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>The operation is shown where a container of the type is selected.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class ToggleVisibilityContainerTypeAttribute : Attribute
    {
        public ToggleVisibilityContainerTypeAttribute(string containerType) { ContainerType = containerType; }

        public string ContainerType { get; private set; }
    }
}
