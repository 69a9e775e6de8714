/*
 * Carries the socket and the parsed WebObject of a message addressed to a sub-service.
 * WebSubService raises it from OnMessageReceived, with the socket as the sender.
 */
using System;
using System.Collections.Concurrent;

using Melmedex.ACT.Core.Messages;
using Melmedex.Utilities;

using Fleck;

namespace Melmedex.ACT.Core.UI
{
    public class MessageEventArgs : EventArgs
    {
        public IWebSocketConnection Socket { get; private set; }
        public WebObject Object { get; private set; }

        internal MessageEventArgs(IWebSocketConnection socket, WebObject data)
        {
            Socket = socket;
            Object = data;
        }
    }
}
