namespace Melmedex.MSExcel.ExcelDriver
{
    using System;

    /// <summary>
    /// The access is password protected exception.
    /// </summary>
    [Serializable]
    public class AccessIsPasswordProtectedException : Exception
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="AccessIsPasswordProtectedException"/> class.
        /// Default constructor.
        /// </summary>
        public AccessIsPasswordProtectedException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccessIsPasswordProtectedException"/> class.
        /// Primary constructor.
        /// </summary>
        /// <param name="workbookName">
        /// The workbook Name.
        /// </param>
        /// <param name="worksheetName">
        /// The worksheet Name.
        /// </param>
        /// <param name="rangeAddress">
        /// The range address.
        /// </param>
        /// <param name="innerException">
        /// The inner exception.
        /// </param>
        public AccessIsPasswordProtectedException(
            string workbookName, string worksheetName, string rangeAddress, Exception innerException)
            : base(string.Empty, innerException)
        {
            // The message passed to the base is empty, so the context lives only in these
            // properties and the inner exception; handlers must build their own text from them.
            this.WorkBookName = workbookName;
            // Each value is stored exactly as passed, with no check, so any of them may be null.
            this.WorkSheetName = worksheetName;
            // The address is kept as text, not a live range, so the exception holds no COM
            // reference after the workbook is released.
            this.RangeAddress = rangeAddress;
        }

        #region Public Properties
        /// <summary>
        /// Gets the full Workbook file path.
        /// </summary>
        public string WorkBookName { get; private set; }

        /// <summary>
        /// Gets the Worksheet Name.
        /// </summary>
        public string WorkSheetName { get; private set; }

        /// <summary>
        /// Gets the string address of the range, e.g., "A1", "A1:B2", or "A:B" or "3:4" or "A3:B5" etc.
        /// </summary>
        public string RangeAddress { get; private set; }
        #endregion
    }
}
