// Stand-in of the outside model-assembly library Melviren.ModelConverter.RemoteLib, written from its callers.
using System;

namespace Melviren.ModelConverter.RemoteLib.Exceptions
{
    /// <summary>A model assembly or transfer that failed.</summary>
    [Serializable]
    public class ModelTransferFailedException : Exception
    {
        public ModelTransferFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public ModelTransferFailedException(string message) : base(message)
        {
        }
    }
}
