using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// The exception raised when a DataProvider does not support the version.
    /// </summary>
    public class VersionNotSupportedException : NotSupportedException
    {
        #region ctor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public VersionNotSupportedException(string message)
            : base(message)
        {
        }
        #endregion
    }
}
