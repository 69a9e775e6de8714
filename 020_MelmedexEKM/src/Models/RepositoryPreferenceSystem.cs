//------------------------------------------------------------------------------
// CODE GENERATION COMMENTS:
// This file will be regenerated when the application is built or when
// the command configuration changes. Changes made here will be lost.
//------------------------------------------------------------------------------

using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference;
using Melmedex.Core.Preference.Commands;
using Melmedex.Core.Preference.Queries;
namespace Melmedex.EKM.Models
{
    public static class RepositoryPreferenceSystem
    {
        /// <summary language="en">Name of the preference system.</summary>
        public static readonly string SystemName = "RepositoryPreferences";
        /// <summary language="en">Represents the "Check for update upon opening a repository project" option preference</summary>
        public static readonly string CheckRepositoryForProjectUpdate = "CheckRepositoryForProjectUpdate";
        /// <summary language="en">Represents the "Send project changes to repository upon closing a project" option preference</summary>
        public static readonly string SendProjectChangesToRepository = "SendProjectChangesToRepository";
        /// <summary language="en">Represents the "Check for update on imported repository files upon opening a project" option preference</summary>
        public static readonly string CheckRepositoryForFilesUpdate = "CheckRepositoryForFilesUpdate";
        /// <summary language="en">Represents the name or value of one of the available options.</summary>
        public static readonly string Ask = "Ask";
        /// <summary language="en">Represents the name or value of one of the available options.</summary>
        public static readonly string Always = "Always";
        /// <summary language="en">Represents the name or value of one of the available options.</summary>
        public static readonly string Never = "Never";

        /// <summary>Load the specified preference for the given context.</summary>
        /// <param name="ctx">A valid query context.</param>
        /// <param name="key">The key (id) of the preference to load.</param>
        /// <returns>The selected option value</returns>
        /// <blame>Generated</blame>
        public static string GetOptionPreferenceValue(IQueryContext ctx, string key)
        {
            try
            {
                // An empty array or any failure, including a cast failure, falls through to Ask.
                string[] options = (string[])GetPreferenceValueQuery.InvokeAndWait(ctx, key);
                if (options.Length > 0)
                {
                    return options[0];
                }
            }
            catch { }
            return Ask; // default value
        }

        /// <summary>Load the specified preference for the given context.</summary>
        /// <param name="ctx">A valid query context.</param>
        /// <param name="key">The key (id) of the preference to load.</param>
        /// <returns>The selected option value</returns>
        /// <blame>Generated</blame>
        public static string GetStringPreferenceValue(IQueryContext ctx, string key)
        {
            try
            {
                // Any failure returns an empty string; a null stored value is returned as null.
                return (string)GetPreferenceValueQuery.InvokeAndWait(ctx, key);
            }
            catch { }
            return string.Empty; // default value
        }

        /// <summary>Load the specified preference for the given context.</summary>
        /// <param name="ctx">A valid query context.</param>
        /// <param name="key">The key (id) of the preference to load.</param>
        /// <returns>The selected option value</returns>
        /// <blame>Generated</blame>
        public static long GetLongIntegerPreferenceValue(IQueryContext ctx, string key)
        {
            try
            {
                // Unboxing requires the stored value to be exactly a long; any other type falls
                // back to 0.
                return (long)GetPreferenceValueQuery.InvokeAndWait(ctx, key);
            }
            catch { }
            return 0L; // default value
        }

        /// <summary>Save the specified preference for the given context.</summary>
        /// <param name="ctx">A valid protected (write) context.</param>
        /// <param name="key">The key (id) of the preference to load.</param>
        /// <param name="val">The preference value to save.</param>
        /// <blame>Generated</blame>
        public static void SetStringPreferenceValue(IProtectedContext ctx, string key, string val)
        {
            SetPreferenceValueCommand.InvokeAndWait(ctx, key, val);
            // Every set saves the whole preference system at once, so batched changes each cause a
            // full save.
            SavePreferencesCommand.InvokeAndWait(ctx, RepositoryPreferenceSystem.SystemName);
        }

        /// <summary>Load the default preferences.</summary>
        /// <param name="context">The load context.</param>
        /// <blame>Generated</blame>
        public static void LoadPreferences(AddinLoadContext context)
        {
            LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, RepositoryPreferenceSystem.SystemName);
        }

        /// <summary>
        /// Delegate allows existing preference flow to hook subscription to changed events.
        /// </summary>
        /// <param name="context">The load context.</param>
        /// <blame>Generated</blame>
        internal static void HookPreferenceChangedEventDelegate(AddinLoadContext context, string prefName, PreferenceChangedEventDelegate functor)
        {
            try
            {
                PreferenceEventSource eventSource = context.PreferenceManager.GetPreferenceEventSource(prefName);
                if (eventSource != null)
                {
                    // Lookup failures are swallowed, so a preference name that is not found
                    // silently leaves no handler attached.
                    eventSource.PreferenceValueChanged += new System.EventHandler<PreferenceValueChangedEventArgs>(functor.Invoke);
                }
            }
            catch { }
        }

        /// <summary>
        /// Define and export the preferences. Do not call this in release builds.
        /// </summary>
        /// <param name="context">The root context.</param>
        /// <blame>Generated</blame>
        public static void DefineAndExport(IFullContext context)
        {
            using (PreferenceSystemCreator prefSystem = new PreferenceSystemCreator(RepositoryPreferenceSystem.SystemName))
            {
                Define(prefSystem);
                prefSystem.Export(System.IO.Path.GetTempPath());
            }
        }
        internal delegate void PreferenceChangedEventDelegate(object sender, PreferenceValueChangedEventArgs args);


        /// <summary>
        /// Define the preferences.
        /// </summary>
        /// <param name="prefSystem">The PrefSystemCreator.</param>
        /// <blame>Generated</blame>
        internal static void Define(PreferenceSystemCreator prefSystem)
        {
            PreferenceCategoryEntity testCategory = prefSystem.AddCategory(null, "Repository", Message.MarkAsTranslatable("Repository"));
            testCategory.IsBranch = true;

            // Preferences that will be used if and when opening a project loaded from
            // a repository.
            string[] options = new string[] { Ask, Always, Never };
            // The label arrays must stay the same length and order as options, because labels map
            // to options by index.
            string[] labels1 = new string[] { Message.MarkAsTranslatable("Always Ask"), Message.MarkAsTranslatable("Always Check"), Message.MarkAsTranslatable("Never Check") };
            string[] labels2 = new string[] { Message.MarkAsTranslatable("Always Ask"), Message.MarkAsTranslatable("Always Send"), Message.MarkAsTranslatable("Never Send") };

            // Control check for updated workbench projects for opening projects loaded from repository
            CreateOptionsPreference(prefSystem, testCategory, RepositoryPreferenceSystem.CheckRepositoryForProjectUpdate, Message.MarkAsTranslatable("Check for update upon opening a repository project"), options, labels1, 0);

            // Control check for updated repository files for opening projects loaded from repository
            CreateOptionsPreference(prefSystem, testCategory, RepositoryPreferenceSystem.CheckRepositoryForFilesUpdate, Message.MarkAsTranslatable("Check for update on imported repository files upon opening a project"), options, labels1, 0);

            // Determines if project changes should be sent to repository upon closing a project.
            CreateOptionsPreference(prefSystem, testCategory, RepositoryPreferenceSystem.SendProjectChangesToRepository, Message.MarkAsTranslatable("Send project changes to repository upon closing a project"), options, labels2, 0);
        }

        /// <summary>
        /// Create an option for a preference.
        /// </summary>
        /// <param name="prefSystem">The PreferenceSystemCreator.</param>
        /// <param name="category">The category the preference resides in.</param>
        /// <param name="name">The unique name of the preference.</param>
        /// <param name="title">The full title of the element.</param>
        /// <param name="options">List of options.</param>
        /// <param name="labels">List of labels for the options.</param>
        /// <param name="defaultIndex">Index to select the default option.</param>
        /// <blame>Generated</blame>
        private static void CreateOptionsPreference(PreferenceSystemCreator prefSystem, PreferenceCategoryEntity category, string name, string title, string[] options, string[] labels, int defaultIndex)
        {
            OptionSpec spec = new OptionSpec();
            spec.Options = options;
            // defaultIndex 0 selects Ask; an index outside the options throws
            // IndexOutOfRangeException.
            spec.Default = spec.Options[defaultIndex];
            spec.OptionLabels = labels;
            prefSystem.AddPreference(category, name, title, spec);
        }
        private static void CreateStringPreference(PreferenceSystemCreator prefSystem, PreferenceCategoryEntity category, string name, string label, string defaultValue)
        {
            StringSpec spec = new StringSpec();
            spec.Default = defaultValue;
            prefSystem.AddPreference(category, name, label, spec);
        }

        private static void CreateIntegerPreference(PreferenceSystemCreator prefSystem, PreferenceCategoryEntity category, string name, string label, long min, long max, long defaultValue)
        {
            IntegerSpec<long> spec = new IntegerSpec<long>();
            spec.Min = min;
            spec.Max = max;
            spec.Default = defaultValue;
            prefSystem.AddPreference(category, name, label, spec);
        }

    }
}
