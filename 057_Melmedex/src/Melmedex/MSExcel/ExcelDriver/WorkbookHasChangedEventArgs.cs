namespace Melmedex.MSExcel.ExcelDriver
{
    using System;

    /// <summary>
    /// The excel sheet is persisted event args.
    /// This class will be used by a event to propagate persisted class type to the observers. 
    /// </summary>
    public class WorkbookHasChangedEventArgs : EventArgs
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkbookHasChangedEventArgs"/> class.
        /// </summary>
        /// <param name="workbook">
        /// The workbook.
        /// </param>
        /// <param name="range">
        /// The range.
        /// </param>
        public WorkbookHasChangedEventArgs(Guid workbook, ExcelRange range)
        {
            // The workbook is identified by a Guid rather than a COM reference, so the arguments
            // hold no live Excel object.
            this.WorkbookId = workbook;
            // Range may be null; the single-argument constructor passes null to mean the whole
            // workbook changed without a specific range.
            this.Range = range;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkbookHasChangedEventArgs"/> class.
        /// </summary>
        /// <param name="workbook">
        /// The workbook.
        /// </param>
        public WorkbookHasChangedEventArgs(Guid workbook)
            : this(workbook, null)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets Range.
        /// </summary>
        public ExcelRange Range { get; private set; }

        /// <summary>
        /// Gets WorkbookId.
        /// </summary>
        public Guid WorkbookId { get; private set; }
        #endregion
    }
}
