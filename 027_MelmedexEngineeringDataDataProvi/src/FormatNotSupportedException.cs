using System;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// The exception raised when a DataProvider does not support a format.
    /// </summary>
    public class FormatNotSupportedException : NotSupportedException
    {
        #region ctor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public FormatNotSupportedException(string message)
            : base(message)
        {
        }
        #endregion
    }
}
