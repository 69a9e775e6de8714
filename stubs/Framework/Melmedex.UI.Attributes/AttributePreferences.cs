// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Attributes
{
    /// <summary>What the user's preferences may change of a GUI operation.</summary>
    [Flags]
    public enum AttributePreferences
    {
        None = 0,
        Visible = 1,
        Enabled = 2,
        VisibleToBillingController = 4,
        PinAdjustable = 8
    }
}
