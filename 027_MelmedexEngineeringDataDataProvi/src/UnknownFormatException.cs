// Missing from the first commit: written from its callers, like FormatNotSupportedException.
using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// The exception raised when the format of some data cannot be determined.
    /// </summary>
    public class UnknownFormatException : DataProviderException
    {
        public UnknownFormatException(string message)
            : base(message)
        {
        }
    }
}
