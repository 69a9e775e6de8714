using System;

namespace Melmedex.ACT.AppBuilder.Components
{
    /// <summary>
    /// Arguments of the link management events.
    /// </summary>
    public class LinkManagementEventArgs : EventArgs
    {
        public LinkManagementEventArgs(IDEEntity linkedTo)
        {
            // In CLinks events this is the other end of the link, not the component's owner.
            LinkedTo = linkedTo;
        }

        /// <summary>
        /// The entity concerned by the link.
        /// </summary>
        public IDEEntity LinkedTo { get; private set; }
    }
}
