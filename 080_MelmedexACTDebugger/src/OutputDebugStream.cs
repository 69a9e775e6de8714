/*
 * StreamWriter whose string Write raises OutputReceived with the text. The wrapped stream is kept
 * only so OutputStream can return it.
 */
using System.IO;
using System;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Debugger
{
    public class OutputDebugStream : StreamWriter
    {
        private Stream _outputStream;

        public OutputDebugStream(Stream stream) : base(stream)
        {
            _outputStream = stream;
        }

        /// <summary>
        /// Base Write is not called, so text from this overload never reaches the underlying
        /// stream. Other overloads are not overridden and go to the base writer.
        /// </summary>
        public override void Write(string value)
        {
            OnOutputReceived(new OutputReceivedEventArgs(){Output = value});
        }

        public event EventHandler<OutputReceivedEventArgs> OutputReceived;
        protected virtual void OnOutputReceived(OutputReceivedEventArgs outputReceivedEventArgs)
        {
            // Copying to a local keeps the call from hitting null if the last handler unsubscribes
            // after the check.
            EventHandler<OutputReceivedEventArgs> handler = OutputReceived;
            if (handler != null)
            {
                handler(this, outputReceivedEventArgs);
            }
        }

        public Stream OutputStream
        {
            get { return _outputStream; }
        }
    }

    public class OutputReceivedEventArgs : EventArgs
    {
        public string Output
        {
            get;
            set;
        }
    }
}
