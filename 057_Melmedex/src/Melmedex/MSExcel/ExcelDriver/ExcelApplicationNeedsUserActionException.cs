namespace Melmedex.MSExcel.ExcelDriver
{
    using System;

    /// <summary>
    /// The excel application needs user action exception.
    /// </summary>
    public class ExcelApplicationNeedsUserActionException : Exception
    {
        #region  Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelApplicationNeedsUserActionException"/> class.
        /// </summary>
        public ExcelApplicationNeedsUserActionException()
        {
        }

        #endregion
    }
}
