/*
 * Defines the MSExcelPreferences preference system. It has an Excel branch category holding an
 * Analysis category, which contains one basic, parameterizable string preference for the
 * named-ranges filtering prefix with an empty default. ExportExcelPreferenceSystem builds this
 * definition in a PreferenceSystemCreator and exports it to the path returned by Path.GetTempPath.
 */
using Melmedex.Core.Locale;
using Melmedex.Core.Preference;
using Melmedex.Core.DataSpecs;

namespace Melmedex.MSExcel.Core
{
    static class ExcelPreferenceSystem
    {
        public const string PreferenceSystemName = "MSExcelPreferences";

        internal static void ExportExcelPreferenceSystem()
        {
            using (var creator = new PreferenceSystemCreator(PreferenceSystemName))
            {
                DefinePreferenceSystem(creator);

                var fileName = System.IO.Path.GetTempPath();

                creator.Export(fileName);
            }
        }

        #region Preference System Definition

        private static void DefinePreferenceSystem(PreferenceSystemCreator def)
        {
            var rootCategory = def.AddCategory(null, "MSExcelAddin", Message.MarkAsTranslatable("Microsoft Office Excel"));
            rootCategory.IsBranch = true;

            var analysisCategory = def.AddCategory(rootCategory, "AnalysisOptions", Message.MarkAsTranslatable("Analysis"));

            // The spec and the preference itself use the same label text.
            var dataSpec = new StringSpec()
            {
                Exposure = ExposureLevel.Basic,
                IsParameterizable = true,
                Default = string.Empty,
                Label = Message.MarkAsTranslatable("Named Ranges Filtering Prefix")
            };

            def.AddPreference(
                analysisCategory,
                "MSExcel_Setup_NamedRangesFilter",
                Message.MarkAsTranslatable("Named Ranges Filtering Prefix"),
                dataSpec);
        }

        #endregion
    }
}
