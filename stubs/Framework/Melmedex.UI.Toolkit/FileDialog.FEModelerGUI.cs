// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        /// <summary>
        /// The picker with a list of filters ("label|patterns|label|patterns..."): the file comes from
        /// DialogAnswers, and the filter chosen is the first (counted from 0) whose patterns the file
        /// matches, as the user picks it; the default where none does.
        /// </summary>
        public static DialogResult ShowOpenDialog(object owner, string directoryName, string filter, int defaultFilterIndex, out string fileName, out int filterIndex)
        {
            fileName = null;
            filterIndex = defaultFilterIndex;
            DialogResult result = ShowOpenDialog(owner, directoryName, filter, 0, ref fileName);
            if (result != DialogResult.OK || filter == null) return result;
            string[] parts = filter.Split('|');
            for (int i = 1; i < parts.Length; i += 2)
            {
                string name = Path.GetFileName(fileName);
                if (parts[i].Split(';').Any(p => Matches(name, p.Trim())))
                {
                    filterIndex = i / 2;
                    break;
                }
            }
            return result;
        }

        private static bool Matches(string name, string pattern)
        {
            if (pattern == "*" || pattern == "*.*") return true;
            return pattern.StartsWith("*.") && pattern.Length > 2 && name.EndsWith(pattern.Substring(1), StringComparison.OrdinalIgnoreCase);
        }
    }
}
