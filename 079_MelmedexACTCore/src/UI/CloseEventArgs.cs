using System;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// eventArgs handling the shared state between all container
    /// </summary>
    public class CloseEventArgs : EventArgs
    {
        /// <summary>
        /// Set to true by any handler to cancel the close; handlers share one instance.
        /// </summary>
        public bool InteruptClose { get; set; }

        public CloseEventArgs()
        {
            InteruptClose = false;
        }
    }
}
