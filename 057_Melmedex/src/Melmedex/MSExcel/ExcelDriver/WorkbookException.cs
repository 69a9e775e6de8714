namespace Melmedex.MSExcel.ExcelDriver
{
    using System;

    /// <summary>
    /// Base specialied exception class for the Workbook exceptions
    /// </summary>
    [Serializable]
    public class WorkbookException : Exception
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="WorkbookException"/> class.
        /// Default constructor.
        /// </summary>
        public WorkbookException()
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="WorkbookException"/> class.
        /// Primary constructor.
        /// </summary>
        /// <param name="message">Text of the exception.</param>
        /// <param name="fullFileName">Full path to Workbook file.</param>
        public WorkbookException(string message, string fullFileName)
            : base(message) 
        { 
            // The path is kept apart from the message so callers can report or retry the file
            // without parsing text.
            this.FullFileName = fullFileName;
        }

        /// <summary>
        /// Gets the full path to Workbook file.
        /// </summary>
        public string FullFileName { get; private set; }
    }
}
