using System;
using System.Text;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Interface for a Stream Writer
    /// </summary>
    public interface IPythonStreamWriter
    {
        /// <summary>
        /// The stream encoding
        /// </summary>
        Encoding Encoding { get; }

        /// <summary>
        /// Event raised when the stream receives a value
        /// </summary>
        event EventHandler StreamReceived;

        /// <summary>
        /// Writes a value to the stream
        /// </summary>
        /// <param name="value">Value to write</param>
        void Write(string value);
    }
}
