// Missing from the first commit: written from its callers, like FormatNotSupportedException.
using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// The exception raised when a reader class does not define what a reader must.
    /// </summary>
    public class InvalidReaderDefinition : DataProviderException
    {
        public InvalidReaderDefinition(string message)
            : base(message)
        {
        }
    }
}
