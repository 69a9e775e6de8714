namespace Melmedex.MELMEDEX.Core
{
    /// <summary>
    /// Defines some well known file type strings for MELMEDEX associated files.
    /// </summary>
    public static class MelmedexFileTypes
    {
        /// <summary>
        /// Identifies a type of file as an MELMEDEX File.
        /// </summary>
        public const string MELMEDEXFileType = "MELMEDEXFileType";

        /// <summary>
        /// Identifies a type of file as an MELMEDEX Input File.
        /// </summary>
        public const string MelmedexInputFiles = "MELMEDEXInputFile";

        /// <summary>
        /// Identifies a type of file as an MELMEDEX Reference File.
        /// </summary>
        public const string MelmedexReferenceFiles = "MELMEDEXReferenceFile";
    }
}
