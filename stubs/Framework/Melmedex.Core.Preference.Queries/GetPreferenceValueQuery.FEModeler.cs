// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Preference.Queries
{
    public partial class GetPreferenceValueQuery
    {
        /// <summary>The list preferences (read as string[]) and their defaults.</summary>
        public static readonly Dictionary<string, string[]> ListDefaults = new Dictionary<string, string[]>
        {
            // The analysis type (2D or 3D) of the geometry an FE model makes.
            { "GeometryImportAnalysisType", new[] { "3D" } },
            // How a solution is run: Foreground, Background or through the remote solve manager.
            { "SolutionProcessRunMode", new[] { "Foreground" } },
        };

        /// <summary>A list preference's value: the setting's comma-separated items, else its default.</summary>
        private static bool TryList(string name, string value, out object list)
        {
            string[] defaults;
            list = null;
            if (!ListDefaults.TryGetValue(name, out defaults))
                return false;
            list = value == null ? defaults : value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return true;
        }
    }
}
