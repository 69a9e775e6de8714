using System;

namespace Melmedex.ACT.Core.Application.UI
{
    /// <summary>
    /// Raised when the drop-down of an application entry opens.
    /// </summary>
    public class DropdownEntryEventArgs : EventArgs
    {
    }
}
