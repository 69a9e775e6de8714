/*
 * Carries the socket whose connection WebService reports as first opened or reopened.
 */
using System;
using Fleck;

namespace Melmedex.ACT.Core.UI
{
    public class ConnectionEventArgs : EventArgs
    {
        public IWebSocketConnection Socket { get; private set; }

        internal ConnectionEventArgs(IWebSocketConnection socket)
        {
            Socket = socket;
        }
    }
}
