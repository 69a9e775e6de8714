/*
 * Extension methods that find project parameters and fields by short id, which is the last
 * colon-separated segment of a full id.
 */
using System.Linq;
using Melmedex.DesignXplorer.RomApi.DataModel;

namespace Melmedex.DesignXplorer.RomViewer.Utils
{
    internal static class RomApiExtension
    {
        internal static Parameter GetParameterByShortId(this Project project, string id)
        {
            // Matches by suffix and returns the first hit, so the id "x" also matches a full id
            // ending in "ax". Returns null when nothing matches.
            return project.Parameters.FirstOrDefault(parameter => parameter.Id.EndsWith(id));
        }

        internal static Field GetFieldByShortId(this Project project, string id)
        {
            return project.Fields.FirstOrDefault(parameter => parameter.Id.EndsWith(id));
        }

        internal static string GetShortId(this ProjectComponent component)
        {
            return ConvertToShortId(component.Id);
        }

        internal static string ConvertToShortId(this string fullId)
        {
            // Null, empty or blank ids come back unchanged. "a:b:c" gives "c", and an id without a
            // colon is returned whole.
            return string.IsNullOrWhiteSpace(fullId) ? fullId : fullId.Split(Separator).LastOrDefault();
        }

        private static readonly char[] Separator = { ':' };
    }
}
