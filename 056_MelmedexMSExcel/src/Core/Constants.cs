using Melmedex.Core.Locale;

namespace Melmedex.MSExcel.Core
{
    /// <summary>
    /// Constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Internal name defining the key item.
        /// </summary>
        public const string szMagicKey = "MSExcel_MagicKey";

        /// <summary>
        /// Internal name of the MSExcel File type.
        /// </summary>
        public const string szMSExcelFileType = "MicrosoftExcelFileType";

        /// <summary>
        /// Internal name of the MSExcel analysis container type.
        /// </summary>
        public const string szMSExcelAnalysisContainerType = "Melmedex.MSExcel.Core.Addin:Analysis";

        /// <summary>
        /// Constant string value for the namespace of all MSExcel commands.
        /// </summary>
        public const string szMSExcelNamespace = "MSExcel";

        //Preferences filtering
        public const string NamedRangesFilteringPrefixPreference = "MSExcel_Setup_NamedRangesFilter";

        /// <summary>
        /// Event name used for the warning published when Excel is not detected at load.
        /// </summary>
        public const string ExcelNotInstalledEventName = "ExcelNotInstalled";
        public const string ExcelNotSupportedEventName = "ExcelNotSupported";
        public const string NamedRangeErrorEventName = "NamedRangeError";

        /// <summary>
        /// Formatted once when the class is initialised, so the message uses the translation loaded
        /// by then.
        /// </summary>
        public static string StrNoRangeErrorMessage = Message.Format("The Excel file does not contain any named range prefixed with the Named Range Key.");
    }
}
