// Missing from the first commit: written from its callers, like FormatNotSupportedException.
using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// The exception raised when a data source string is not of the form company::provider::uniqueID.
    /// </summary>
    public class InvalidDataSourceException : DataProviderException
    {
        public InvalidDataSourceException(string message)
            : base(message)
        {
        }
    }
}
