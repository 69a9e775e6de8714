// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Where a GUI operation shows.</summary>
    [Flags]
    public enum AttributeOptions
    {
        None = 0,
        WorkbenchProject = 1,
        WorkbenchTreeSelection = 2,
        InitialVisibilityOn = 4,
        InitialEnablingOn = 8,
        UseCallback = 16
    }
}
