/*
 * Shared constants for two table sections, a default data section and a face data section, plus
 * labels for the table editor.
 */
namespace Melmedex.ExternalLoad.Core
{
    public static class SectionHelper
    {
        // Dependent on Application local settings ImportInternalData.StartImportAtLineValue
        public const int StartImportAtLineOffset = 2;
        /// <summary>
        /// Name, stored value and display name are separate fields, so compare against the constant
        /// for the role in use.
        /// </summary>
        public const string DefaultSectionName = "";
        public const string SecondSectionName = "Face Data";
        public const string DefaultSectionValue = "Data";
        public const string SecondSectionValue = "Face Data";
        public const string DefaultSectionDisplayName = "Data";
        public const string SecondSectionDisplayName = "Face Data";
        public const string TableDefinitionGroupDisplayName = "Table Definition";
        public const string EditTableForDisplayName = "Edit Table For The Section";
    }
}
