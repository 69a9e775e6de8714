// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Preference.Queries
{
    public partial class GetPreferenceValueQuery
    {
        static GetPreferenceValueQuery()
        {
            // The spreadsheet add-in's preferences (its preference system "MSExcelPreferences").
            Defaults["MSExcel_Setup_NamedRangesFilter"] = string.Empty;
            // The ACT add-in's text preferences (its preference file, Extensions.GenerateACTPreferenceFile).
            Defaults["ACT_AdditionalExtensionsFolders"] = string.Empty;
            Defaults["ACT_DefaultExtensions"] = string.Empty;
        }
    }
}
