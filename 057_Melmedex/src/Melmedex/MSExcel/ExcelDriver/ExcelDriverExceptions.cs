namespace Melmedex.MSExcel.ExcelDriver
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The exception that is thrown when the Microsoft Office setup has no Multilingual User Interface Pack installed.  The English
    /// language pack is acceptable however the language packs for detected languages are not.
    /// </summary>
    [Serializable]
    public class OfficeMultilingualUserInterfacePackNotInstalledException : Exception
    {
        /// <summary>
        /// The parameterless form leaves the message to Exception's default system text.
        /// </summary>
        public OfficeMultilingualUserInterfacePackNotInstalledException() : base() { }
        public OfficeMultilingualUserInterfacePackNotInstalledException(string message) : base(message) { }
        public OfficeMultilingualUserInterfacePackNotInstalledException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// The runtime's serialization calls this to rebuild the exception from SerializationInfo,
        /// for example when it crosses an AppDomain boundary. Without it, deserialization fails
        /// even though the class is marked Serializable.
        /// </summary>
        protected OfficeMultilingualUserInterfacePackNotInstalledException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The exception that is thrown when a Workbook is in a read only state.  This disqualifies the workbook from being valid
    /// for most operations other than reading.
    /// </summary>
    [Serializable]
    public class WorkbookIsReadOnlyException : WorkbookException
    {
        public WorkbookIsReadOnlyException() : base() { }
        /// <summary>
        /// Both values are handed unchanged to WorkbookException.
        /// </summary>
        public WorkbookIsReadOnlyException(string message, string fullFileName) : base(message, fullFileName) { }
    }

    /// <summary>
    /// The exception that is thrown when a Workbook does not have a Worksheet defined.
    /// </summary>
    [Serializable]
    public class WorkbookHasNoWorksheetDefinedException : WorkbookException
    {
        public WorkbookHasNoWorksheetDefinedException() : base() { }
        public WorkbookHasNoWorksheetDefinedException(string message, string fullFileName) : base(message, fullFileName) { }
    }
}
