using System;
using System.Text;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// Used for capturing python outputs to maintain in a <see cref="IPythonSessionManager"/>'s PythonLog, using the TextWriter API.
    /// </summary>
    internal class PythonStreamWriter : System.IO.TextWriter
    {
        private string _lastValue;
        public event EventHandler<StreamReceivedEventArgs> StreamReceived;

        /// <inheritdoc />
        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        /// <inheritdoc />
        public override void Write(string value)
        {
            // Blank writes and bare newlines are neither stored nor raised, so a trailing newline
            // from print does not replace LastValue. Each other write replaces it, so LastValue
            // holds the last fragment, not all output.
            if (!string.IsNullOrWhiteSpace(value) && (value != Environment.NewLine))
            {
                _lastValue = value;
                OnStreamReceived(new StreamReceivedEventArgs(value));
            }
        }

        /// <summary>
        /// The last output from the Python script after a script has been executed.
        /// </summary>
        public string LastValue
        {
            get { return _lastValue; }
        }

        /// <summary>
        /// Cleans the last value from the console output.
        /// </summary>
        public void ClearLastValue()
        {
            // This resets to an empty string, whereas LastValue is null before the first write.
            _lastValue = "";
        }

        protected virtual void OnStreamReceived(StreamReceivedEventArgs streamReceivedEventArgs)
        {
            // Copying the handler first means an unsubscribe between the check and the call cannot
            // cause a null invocation.
            var handler = StreamReceived;
            if (handler != null) handler(this, streamReceivedEventArgs);
        }
    }
}
