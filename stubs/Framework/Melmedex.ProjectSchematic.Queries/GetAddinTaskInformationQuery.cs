// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>
    /// What an add-in left with a background update (UpdateState.AddinBackgroundTaskInfo), by the key
    /// the schematic gave it when the update went pending (UpdateComponentCommand follows it).
    /// </summary>
    public static partial class GetAddinTaskInformationQuery
    {
        private static readonly Dictionary<string, Dictionary<string, string>> information = new Dictionary<string, Dictionary<string, string>>();

        public static Dictionary<string, string> InvokeAndWait(IQueryContext context, string key)
        {
            Dictionary<string, string> taskInformation;
            lock (information)
                if (information.TryGetValue(key, out taskInformation)) return taskInformation;
            throw new CommandFailedException("No add-in task information is kept under the key " + key + ".");
        }

        internal static void Add(string key, Dictionary<string, string> taskInformation)
        {
            lock (information) information[key] = taskInformation;
        }
    }
}
