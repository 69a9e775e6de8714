// Missing from the first commit: written from its callers, like FormatNotSupportedException.
using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// The exception raised when no data source has the given id.
    /// </summary>
    public class DataSourceNotFoundException : DataProviderException
    {
        public DataSourceNotFoundException(string message)
            : base(message)
        {
        }
    }
}
