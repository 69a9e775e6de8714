using System;
using System.Runtime.Serialization;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    ///     The exception that is thrown when no data is available.
    /// </summary>
    [Serializable]
    public class DXNoDataException : Exception
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="DXNoDataException" /> class.
        /// </summary>
        public DXNoDataException()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DXNoDataException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">
        ///     The error message that explains the reason for the exception.
        /// </param>
        public DXNoDataException(string message) : base(message)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DXNoDataException" /> class with a specified error message
        ///     and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">
        ///     The error message that explains the reason for the exception.
        /// </param>
        /// <param name="innerException">
        ///     The exception that is the cause of the current exception, or a <c>null</c> reference
        ///     (<c>Nothing</c> in Visual Basic) if no inner exception is specified.
        /// </param>
        public DXNoDataException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DXNoDataException" /> class with serialized data.
        /// </summary>
        /// <param name="info">
        ///     The <see cref="SerializationInfo" /> object that holds the serialized object data about the exception being thrown.
        /// </param>
        /// <param name="context">
        ///     The <see cref="StreamingContext" /> structure that contains contextual information about the source or destination.
        /// </param>
        protected DXNoDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
