using System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Text written by a script to its output stream.
    /// </summary>
    public class StreamReceivedEventArgs : EventArgs
    {
        public StreamReceivedEventArgs(string data)
        {
            Data = data;
        }

        public string Data { get; }
    }
}
