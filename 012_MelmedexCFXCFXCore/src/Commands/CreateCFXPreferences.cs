/*
 * Defines the CFX preference system and writes its definition out. The CreateCFXPreferences
 * command builds a CFXPreferenceSystem and calls ExportCFXPreferenceSystem. That method opens a
 * PreferenceSystemCreator under the name CFXPreferences, fills it through DefinePreferenceSystem
 * and exports it to the temporary folder. The definition is a top-level CFX category containing a
 * Solution Defaults category with two boolean and two option preferences.
 */
namespace Melmedex.CFX.CFXCore.Commands
{
    using System.IO;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Preference;
    using Melmedex.CFX.CFXCore.Data;

    [Command("CreateCFXPreferences", Namespace="CFX", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Customer)]
    public class CreateCFXPreferences : ICommand
    {
        public void Execute(IFullContext context)
        {
            var preferenceSystem = new CFXPreferenceSystem();
            preferenceSystem.ExportCFXPreferenceSystem(context);
        }
    }
    internal class CFXPreferenceSystem
    {
        /// <summary>
        /// Name handed to PreferenceSystemCreator on export; being static, it can be read without
        /// creating an instance.
        /// </summary>
        public static readonly string PreferenceSystemName = "CFXPreferences";
        public CFXPreferenceSystem()
        {

        }

        private void DefinePreferenceSystem(PreferenceSystemCreator def)
        {
            // A null parent places CFX at the top level. IsBranch is true here and false for
            // SolutionDefaults, the only category that receives preferences.
            PreferenceCategoryEntity cfx = def.AddCategory(null, "CFX", Message.Format("CFX"));
            cfx.IsBranch = true;

            PreferenceCategoryEntity solutiondefaults = def.AddCategory(cfx, "SolutionDefaults", Message.Format("Solution Defaults"));

            solutiondefaults.IsBranch = false;

            var BooleanSpec = new BooleanSpec()
            {
                Default = true
            };
            // The string argument is the preference key and the message is its displayed label.
            // Keeping only the latest solution defaults to on, while caching solution data below
            // defaults to off.
            def.AddPreference(solutiondefaults, "CFXSolutionKeepLatestSolutionOnly",Message.Format("Keep Latest Solution Data Only"), BooleanSpec);
            var BooleanSpec4 = new BooleanSpec()
            {
                Default = false
            };
            def.AddPreference(solutiondefaults, "CFXSolutionCacheSolutionData",Message.Format("Cache Solution Data"), BooleanSpec4);

            var stringSpec3 = new OptionSpec();
            // The labels and Options below are written in the same order, so each label sits at
            // the index of its value. For example, index 2, "Update from current solution data if
            // possible", pairs with CurrentSolutionData. Reordering one array alone would mislabel
            // the choices.
            stringSpec3.OptionLabels = new string[]
            {
                Message.Format("Automatic"),
                Message.Format("Update from cached solution data if possible"),
                Message.Format("Update from current solution data if possible"), 
                Message.Format("Update from initial conditions")
            };
            stringSpec3.Options = new string[]
            {
                CFXSolutionSource.InitializationOptionEnum.Automatic.ToString(),
                CFXSolutionSource.InitializationOptionEnum.CachedSolutionData.ToString(),
                CFXSolutionSource.InitializationOptionEnum.CurrentSolutionData.ToString(),
                CFXSolutionSource.InitializationOptionEnum.InitialConditions.ToString()
            };
            // The default is given as the enum name string, the same form used in Options, and
            // selects CurrentSolutionData rather than the first entry, Automatic.
            stringSpec3.Default = CFXSolutionSource.InitializationOptionEnum.CurrentSolutionData.ToString();
            def.AddPreference(solutiondefaults, "CFXSolutionInitializationOption", Message.Format("Initialization Option"), stringSpec3);

            var stringSpec4 = new OptionSpec();
            stringSpec4.OptionLabels = new string[]
            {
                Message.Format("Warn"),
                Message.Format("Use Setup Cell Execution Control"),
                Message.Format("Use Solution Cell Execution Control")
            };
            stringSpec4.Options = new string[]
            {
                CFXSolutionSource.ExecutionControlSourceEnum.IssueWarning.ToString(),
                CFXSolutionSource.ExecutionControlSourceEnum.UseExecutionControlFromSetup.ToString(),
                CFXSolutionSource.ExecutionControlSourceEnum.UseExecutionControlFromSolution.ToString()
            };
            // Execution-control conflicts default to IssueWarning, the first of the three choices.
            stringSpec4.Default = CFXSolutionSource.ExecutionControlSourceEnum.IssueWarning.ToString();
            def.AddPreference(solutiondefaults, "CFXSolutionECConflictOption", Message.Format("Execution Control Conflict Option"), stringSpec4);

        }
        public void ExportCFXPreferenceSystem(Melmedex.Core.Commands.IFullContext context)
        {
            // The using block disposes the creator after the export, so both
            // DefinePreferenceSystem and Export have to run inside it.
            using (var def = new PreferenceSystemCreator(PreferenceSystemName))
            {
                DefinePreferenceSystem(def);

                // Path.GetTempPath gives the current user's temporary directory, so where the
                // export lands depends on the environment that runs the command.
                string tempFolder = Path.GetTempPath();
                def.Export(tempFolder);

            }
        }

    }
}
