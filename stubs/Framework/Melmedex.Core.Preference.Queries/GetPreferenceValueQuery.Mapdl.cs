// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Queries
{
    public partial class GetPreferenceValueQuery
    {
        /// <summary>
        /// Defaults of the preferences that are not flags, as the installation ships them. A list
        /// preference (string[]) is written with its items separated by commas.
        /// </summary>
        public static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>
        {
            // Where the user keeps projects: the home folder.
            { "ProjectPermanentFilesFolder", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) },
            { "MELMEDEX_Setup_CommandLineOptions", "" },
            { "MELMEDEX_Setup_DatabaseMemory", "512" },
            { "MELMEDEX_Setup_WorkspaceMemory", "1024" },
            { "MELMEDEX_Setup_Processors", "2" },
            { "MELMEDEX_Setup_JobName", "file" },
            { "MELMEDEX_Setup_License", "" },
            { "MELMEDEX_Setup_Graphics", "None" },
            { "MELMEDEX_Setup_MachineList", "" },
            { "MELMEDEX_Setup_CustomExecutablePath", "" },
            { "MELMEDEX_Setup_GPUAccelerator", "None" },
            { "MELMEDEX_Setup_NumberOfGpusPerMachine", "1" },
            { "MELMEDEX_Setup_ReadStartMelviren", "True" },
            { "MELMEDEX_Setup_Download_Distributed_Files", "True" },
        };

        /// <summary>The preference converted to T: MELMEDEX_PREF_&lt;Name&gt; if set, else its default.</summary>
        public static T InvokeAndWait<T>(IQueryContext context, string Name)
        {
            string value = Environment.GetEnvironmentVariable("MELMEDEX_PREF_" + Name);
            if (value == null && !Defaults.TryGetValue(Name, out value))
                value = typeof(T) == typeof(bool) ? "False" : string.Empty;
            if (typeof(T) == typeof(string[]))
                return (T)(object)value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
        }
    }
}
