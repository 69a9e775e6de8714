using System;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Exception class to manage the case where no license has been found to allow an operation to proceed.
    /// </summary>
#pragma warning disable S3925 // "ISerializable" should be implemented correctly
    [Serializable]
    public class DXNoLicenseException : Exception
#pragma warning restore S3925 // "ISerializable" should be implemented correctly
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DXNoLicenseException() { }
    }
}
