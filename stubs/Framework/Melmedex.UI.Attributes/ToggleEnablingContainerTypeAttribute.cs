// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>The operation is enabled where a container of the type is selected.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class ToggleEnablingContainerTypeAttribute : Attribute
    {
        public ToggleEnablingContainerTypeAttribute(string containerType) { ContainerType = containerType; }

        public string ContainerType { get; private set; }
    }
}
