// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>Where a GUI operation shows in a workbench with several systems.</summary>
    [Flags]
    public enum VisibilityOptions
    {
        None = 0,
        AllowOnlyOnMaster = 1,
        AllowOnSingleSystem = 2,
        AsButtonWithPulldown = 4
    }
}
