/*
 * Reads and writes workbench preferences through GetPreferenceValueQuery,
 * SetPreferenceValueCommand and SavePreferencesCommand: extension folders, the beta and debug
 * flags, the default extensions list and the copy-extension security option. Lists are stored as
 * single strings, with folders joined by ';' and definition identifiers serialized and joined by
 * '|'. Every setter writes the value synchronously and then starts SavePreferencesCommand with
 * InvokeAsync, so the in-memory preference is current on return while the save is not awaited.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interop;
using Melmedex.Core.Commands;
using Melmedex.Core.Preference.Commands;
using Melmedex.Core.Preference.Queries;

namespace Melmedex.ACT.WorkBench.Preferences
{
    public static class PreferenceHelper
    {
        /// <summary>
        /// Passes a null context, so the query runs without an explicit context, and only folders
        /// that exist on disk are returned.
        /// </summary>
        public static IEnumerable<string> AdditionalExtensionFolders
        { get { return GetAdditionalExtensionFolders(null); } } 

        /// <summary>
        /// Gets the additional extension folders
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="onlyValidDirectory">if set to <c>true</c> directories which do not exist will not be returned .</param>
        /// <returns></returns>
        public static IEnumerable<string> GetAdditionalExtensionFolders(IQueryContext context, bool onlyValidDirectory = true)
        {
            // A null context selects the overload without a context argument. Any non-null context
            // is passed through to the query.
            var ae = context != null ? (string)GetPreferenceValueQuery.InvokeAndWait(context, "ACT_AdditionalExtensionsFolders") : (string)GetPreferenceValueQuery.InvokeAndWait("ACT_AdditionalExtensionsFolders");
            // Splits on ';', trims, and drops empty entries, so " C:\a ; ;D:\b" yields "C:\a" and
            // "D:\b". The pipeline is deferred, so the Directory.Exists filter below runs each
            // time the result is enumerated, not when this method returns.
            var names = ae.Split(';').Select(name => name.Trim()).Where(name => !string.IsNullOrEmpty(name));
            if (onlyValidDirectory)
                names = names.Where(Directory.Exists);
            return names;
        }

        public static bool IsInBeta()
        {
            // The unboxing cast throws if the stored value is not a boolean.
            return (bool)GetPreferenceValueQuery.InvokeAndWait("ShowBetaOptions");
        }

        /// <summary>
        /// Gets a value indicating whether is in debug mode
        /// </summary>
        /// <returns>Returns a value indicating whether is in debug mode</returns>
        public static bool IsInDebugMode()
        {
            return (bool)GetPreferenceValueQuery.InvokeAndWait("ACT_DebugMode");
        }

        public static void SetDebugMode(bool d)
        {
            // The value is set synchronously before the save is started, so a read right after
            // this call sees the new flag.
            SetPreferenceValueCommand.InvokeAndWait("ACT_DebugMode", d);
            SavePreferencesCommand.InvokeAsync();
        }

        public static void SetAdditionalExtensionFolders(IEnumerable<string> folders)
        {
            // This is the inverse of GetAdditionalExtensionFolders' parsing. Blank or padded
            // entries written here are trimmed or dropped when read back.
            var val = folders.Join(";");
            SetPreferenceValueCommand.InvokeAndWait("ACT_AdditionalExtensionsFolders", val);
            SavePreferencesCommand.InvokeAsync();
        }

        public static IEnumerable<IDefinitionIdentifier> DefaultExtensions
        {
            get
            {
                // Because this getter is an iterator, the preference is read only when enumeration
                // starts, and again on every enumeration.
                var val = (string)GetPreferenceValueQuery.InvokeAndWait("ACT_DefaultExtensions");
                // Empty and whitespace-only segments are skipped, so an empty preference yields no
                // identifiers rather than one blank one.
                var ids = val.Split('|').Where(id => !string.IsNullOrWhiteSpace(id));

                foreach (var idSerialized in ids)
                {
                    var id = new Melmedex.ACT.Core.DefinitionIdentifier();
                    id.Deserialize(idSerialized);

                    yield return id;
                }
            }
        }

        public static bool AddDefaultExtension(IDefinitionIdentifier identifier)
        {
            // ToList materializes the current preference once, so the check and the write-back
            // below work on the same snapshot.
            var defaults = DefaultExtensions.ToList();

            // If ContainsEqual finds the identifier, nothing is written and the caller gets false.
            if (defaults.ContainsEqual(identifier))
                    return false;

            defaults.Add(identifier);
            SetDefaultExtension(defaults);
            return true;
        }

        public static bool RemoveDefaultExtension(IDefinitionIdentifier identifier)
        {
            var defaults = DefaultExtensions.ToList();

            // Returns false without writing when RemoveEqual removes nothing, so preferences are
            // only saved when the list changed.
            if (!defaults.RemoveEqual(identifier))
                return false;

            SetDefaultExtension(defaults);

            return true;
        }

        public static void SetDefaultExtension(IEnumerable<IDefinitionIdentifier> identifiers)
        {
            // Each identifier is serialized and the results are joined with '|', matching the
            // split in DefaultExtensions so the list round-trips.
            var val = identifiers.Select(def => def.Serialize()).Join("|");

            SetPreferenceValueCommand.InvokeAndWait("ACT_DefaultExtensions", val);
            SavePreferencesCommand.InvokeAsync();
        }

        public static bool IsDefault(IDefinitionIdentifier identifier)
        {
            // Reads the preference afresh on each call, since DefaultExtensions is not cached.
            return DefaultExtensions.ContainsEqual(identifier);
        }

        public static int GetSecurityOption(IQueryContext context, int defaultValue)
        {
            // The option is read as a sequence of strings. If the stored value is not an
            // IEnumerable<string>, 'as' gives null and the default is returned.
            var secOption = GetPreferenceValueQuery.InvokeAndWait(context, "ACT_CopyExtensionOption") as IEnumerable<string>;
            if (secOption == null)
                return defaultValue;

            // Only the first element counts. An empty sequence gives null here and falls back to
            // defaultValue.
            var val = secOption.FirstOrDefault();
            if (val == null)
                return defaultValue;

            // Maps the stored names to codes. For example, ["CopiedLocked"] returns 1, and any
            // unrecognized name returns defaultValue.
            switch (val)
            {
                case "Copied":
                    return 0;
                case "CopiedLocked":
                    return 1;
                case "NotCopied":
                    return 2;
                default:
                    return defaultValue;
            }
        }
    }
}
