using System;
using System.IO;
using System.Text;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Handles stream to/from python environment.
    /// </summary>
    internal class PythonStreamWriter : TextWriter
    {
        private string _lastValue;

        /// <summary>
        /// Event thrown when there is a stream to write.
        /// </summary>
        public event EventHandler<StreamReceivedEventArgs> StreamReceived;

        /// <summary>
        /// Indicates python encoding.
        /// </summary>
        public override Encoding Encoding => Encoding.UTF8;

        /// <summary>
        /// Write the value receive from python.
        /// </summary>
        /// <param name="value">Stream received from python.</param>
        public override void Write(string value)
        {
            // Whitespace-only and bare CRLF writes are dropped, so LastValue keeps the last
            // visible output and no event fires for line breaks written after print.
            if (!string.IsNullOrWhiteSpace(value) && value != "\r\n")
            {
                _lastValue = value;
                OnStreamReceived(new StreamReceivedEventArgs(value));
            }
        }

        /// <summary>
        /// Indicates the last value received from python.
        /// </summary>
        public string LastValue => _lastValue;

        /// <summary>
        /// Clears the last value received from python.
        /// </summary>
        public void ClearLastValue()
        {
            // Reset to an empty string rather than null, so LastValue is never null once this has
            // been called.
            _lastValue = "";
        }

        protected virtual void OnStreamReceived(StreamReceivedEventArgs streamReceivedEventArgs)
        {
            // Copying the delegate through ?. means a handler unsubscribing on another thread
            // cannot cause a null call.
            StreamReceived?.Invoke(this, streamReceivedEventArgs);
        }
    }
}
