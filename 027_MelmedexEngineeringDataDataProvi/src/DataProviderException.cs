// Missing from the first commit: written from its callers, like FormatNotSupportedException.
using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// The exception raised when a data provider or the DataProviderManager fails.
    /// </summary>
    public class DataProviderException : Exception
    {
        public DataProviderException(string message)
            : base(message)
        {
        }
    }
}
