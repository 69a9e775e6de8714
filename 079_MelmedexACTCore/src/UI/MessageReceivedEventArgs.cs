using System;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// A text message received by a web socket client.
    /// </summary>
    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
