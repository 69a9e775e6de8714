// Missing from the first commit: written from its callers (the readers), like FormatNotSupportedException.
using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// The exception raised when a file does not have the structure its format requires.
    /// </summary>
    public class InvalidFormatException : FormatException
    {
        public InvalidFormatException(string message)
            : base(message)
        {
        }

        public InvalidFormatException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
