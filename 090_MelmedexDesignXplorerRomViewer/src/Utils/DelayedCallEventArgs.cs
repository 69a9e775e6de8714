using System;

namespace Melmedex.DesignXplorer.RomViewer.Utils
{
    /// <summary>
    /// EventArgs used to wrap a bool. 
    /// Allow to know if the App delayed call has been canceled or not.
    /// </summary>
    public class DelayedCallEventArgs : EventArgs
    {
        /// <summary>
        /// Set to true by a handler to cancel the pending delayed call.
        /// </summary>
        public bool CancelDelayedCall { get; set; }
    }
}
