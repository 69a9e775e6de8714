using System.Collections.Generic;


namespace Melmedex.ACT.WorkBench.Preferences
{
    /// <summary>
    /// Each preference is identified by its string value, not by the constant's name. Renaming a
    /// constant only affects callers, but editing a value makes it a different key. Every value
    /// carries the ACT_ prefix.
    /// </summary>
    public static class PreferenceNames
    {
        /// <summary>
        /// Development Preference Name
        /// </summary>
        public const string Development = "ACT_Development";

        /// <summary>
        /// Debug Mode Preference name
        /// </summary>
        public const string DebugMode = "ACT_DebugMode";

        /// <summary>
        /// Default Extensions List Preference Name
        /// </summary>
        public const string DefaultExtensions = "ACT_DefaultExtensions";

        /// <summary>
        /// Copy Extensions Mode Preference Name
        /// </summary>
        public const string CopyExtensionOption = "ACT_CopyExtensionOption";

        /// <summary>
        /// Extra Extensions Folder Preference Name
        /// </summary>
        public const string AdditionalExtensionsFolders = "ACT_AdditionalExtensionsFolders";

        /// <summary>
        /// Wizard Journaling Preference name
        /// </summary>
        public const string WizardJournaling = "ACT_WizardJournaling";
    }
}
