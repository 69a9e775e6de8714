/*
 * Registers the extension preferences with a preference system creator: a root "Extensions"
 * category holding a "General" page and a "Development" page, each filled with typed preferences.
 * The static Define wraps the given creator in a private instance and runs the instance Define,
 * which creates each category before the preferences that are attached to it. Each Create helper
 * builds a data spec (boolean, string, integer, real or option), sets its default and any bounds,
 * and hands it to the creator's AddPreference with the name, label and context info.
 */
using System.Collections.Generic;

using Melmedex.Core.Preference;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ACT.WorkBench.Preferences
{
    class PreferenceDefinition
    {
        public const string PreferenceSystemName = "ACTPreferences";

        /// <summary>
        /// Creator that receives every category and preference this instance adds; it is set once
        /// by the constructor and never replaced.
        /// </summary>
        private readonly PreferenceSystemCreator _manager;

        private PreferenceDefinition(PreferenceSystemCreator manager)
        {
            this._manager = manager;
        }


        /// <summary>
        /// Public entry point, so callers never hold an instance; everything is registered against
        /// the creator passed here.
        /// </summary>
        public static void Define(PreferenceSystemCreator manager)
        {
            PreferenceDefinition preferenceDefinition = new PreferenceDefinition(manager);
            preferenceDefinition.Define();
        }

        private void Define()
        {
            // Created first with a null parent so that both pages below can be nested under it.
            PreferenceCategoryEntity parentCategory = _manager.AddCategory(
                null,
                "Extensions",
                Message.MarkAsTranslatable("Extensions"));

            // General page for extensions
            PreferenceCategoryEntity pageGeneralOptions = _manager.AddCategory(
                parentCategory,
                "General",
                Message.MarkAsTranslatable("General Options"));

            // Unlike the other preferences, this one passes a visibility rule built from
            // Context.Always(false) in place of context info.
            CreatePreferenceStringNotVisible(
                pageGeneralOptions,
                "ACT_DefaultExtensions",
                Message.MarkAsTranslatable("Default Extensions to Load (enter extension names separated by ;)"),
                "");

            CreatePreferenceString(
                pageGeneralOptions,
                "ACT_AdditionalExtensionsFolders",
                Message.MarkAsTranslatable("Additional Extension Folders (enter folders separated by ;)"),
                "",
                null);

            // The option names and labels are parallel arrays: position i of one is shown with
            // position i of the other. Default index 0 selects "NotCopied", shown as "Never".
            CreatePreferenceOption(
                pageGeneralOptions,
                "ACT_CopyExtensionOption",
                Message.MarkAsTranslatable("Save Binary Extensions with Project"),
                new string[] {"NotCopied","CopiedLocked","Copied"},
                new string[] { Message.MarkAsTranslatable("Never"), Message.MarkAsTranslatable("Copied but locked to the project"), Message.MarkAsTranslatable("Always") },
                0,
                null);

            // Development page
            PreferenceCategoryEntity pageDevelopmentOptions = _manager.AddCategory(
                parentCategory,
                "Development",
                Message.MarkAsTranslatable("Development"));

            CreatePreferenceBoolean(
                pageDevelopmentOptions,
                "ACT_DebugMode",
                Message.MarkAsTranslatable("Debug Mode"),
                false,
                null);
        }

        /// <summary>
        /// The default goes on a BooleanSpec, and ctxInfo is forwarded to AddPreference unchanged.
        /// </summary>
        private void CreatePreferenceBoolean(PreferenceCategoryEntity parentCategory, string name, string label, bool defaultVal, string[] ctxInfo)
        {
            BooleanSpec spec = new BooleanSpec();
            spec.Default = defaultVal;

            this._manager.AddPreference(parentCategory, name, label, spec, ctxInfo);
        }

        /// <summary>
        /// Builds the same string spec as CreatePreferenceStringNotVisible, Advanced exposure
        /// included; the only difference is that the caller's ctxInfo is passed through.
        /// </summary>
        private void CreatePreferenceString(PreferenceCategoryEntity parentCategory, string name, string label, string defaultVal, IEnumerable<string> ctxInfo)
        {
            StringSpec spec = new StringSpec();
            spec.Default = defaultVal;
            spec.Exposure = ExposureLevel.Advanced;
            this._manager.AddPreference(parentCategory, name, label, spec, ctxInfo);
        }

        /// <summary>
        /// No ctxInfo parameter; the context argument is always the never-visible rule.
        /// </summary>
        private void CreatePreferenceStringNotVisible(PreferenceCategoryEntity parentCategory, string name, string label, string defaultVal)
        {
            StringSpec spec = new StringSpec();
            spec.Default = defaultVal;
            spec.Exposure = ExposureLevel.Advanced;
            this._manager.AddPreference(parentCategory, name, label, spec, VisibilityContext.DefineVisibility(Context.Always(false)));
        }

        private void CreatePreferenceInt(PreferenceCategoryEntity parentCategory, string name, string label, int defaultVal, string[] ctxInfo)
        {
            IntegerSpec<int> spec = new IntegerSpec<int>();
            spec.Default = defaultVal;
            this._manager.AddPreference(parentCategory, name, label, spec, ctxInfo);
        }

        /// <summary>
        /// Sets Min, Max and Default on the spec before registering it.
        /// </summary>
        private void CreatePreferenceInt(PreferenceCategoryEntity parentCategory, string name, string label, int min, int max, int defaultVal, string[] ctxInfo)
        {
            IntegerSpec<int> spec = new IntegerSpec<int>();
            spec.Min = min;
            spec.Max = max;
            spec.Default = defaultVal;
            this._manager.AddPreference(parentCategory, name, label, spec, ctxInfo);
        }

        /// <summary>
        /// Same as the bounded integer helper but with a RealSpec&lt;double&gt;.
        /// </summary>
        private void CreatePreferenceDouble(PreferenceCategoryEntity parentCategory, string name, string label, double min, double max, double defaultVal, string[] ctxInfo)
        {
            RealSpec<double> spec = new RealSpec<double>();
            spec.Min = min;
            spec.Max = max;
            spec.Default = defaultVal;
            this._manager.AddPreference(parentCategory, name, label, spec, ctxInfo);
        }

        /// <summary>
        /// Builds an option spec from parallel name and label arrays and stores the default by
        /// option name, not by index.
        /// </summary>
        private void CreatePreferenceOption(PreferenceCategoryEntity parentCategory, 
            string name, 
            string label,
            string[] options,
            string[] optionLabels, 
            int iIndex0BasedDefaultOption, 
            string[] ctxInfo)
        {
            OptionSpec spec = new OptionSpec();
            spec.Options = options;
            spec.OptionLabels = optionLabels;
            // For a one-dimensional array, GetLength(0) is its length.
            int imax = options.GetLength(0);
            int izerobased = 0;
            // An out-of-range index falls back to the first option. With three options, an index
            // of 5 or -1 gives options[0]. An empty options array makes options[0] throw
            // IndexOutOfRangeException.
            if ((iIndex0BasedDefaultOption >= 0) && (iIndex0BasedDefaultOption < imax))
            {
                izerobased = iIndex0BasedDefaultOption;
            }
            spec.Default = options[izerobased];
            this._manager.AddPreference(parentCategory, name, label, spec, ctxInfo);
        }
    }
}
