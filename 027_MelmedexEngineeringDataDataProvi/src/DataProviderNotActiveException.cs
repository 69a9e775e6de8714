// Missing from the first commit: written from its callers, like FormatNotSupportedException.
using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// The exception raised when a data provider that is not active is used.
    /// </summary>
    public class DataProviderNotActiveException : DataProviderException
    {
        public DataProviderNotActiveException(string message)
            : base(message)
        {
        }
    }
}
