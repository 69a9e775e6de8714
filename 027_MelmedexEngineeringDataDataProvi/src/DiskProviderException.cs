// Missing from the first commit: written from its callers, like FormatNotSupportedException.
using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// The exception raised when the Disk data provider is given a bad file.
    /// </summary>
    public class DiskProviderException : DataProviderException
    {
        public DiskProviderException(string message)
            : base(message)
        {
        }
    }
}
