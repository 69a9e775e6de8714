using System;

namespace Melmedex.ACT.Core.Application.UI
{
    /// <summary>
    /// Raised when an application context menu is about to show.
    /// </summary>
    public class ApplicationContextMenuEventArgs : EventArgs
    {
    }
}
