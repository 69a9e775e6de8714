// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public static partial class ProjectPersistDataHelper
    {
        /// <summary>The dictionary in its stored form; the flag asks for the values as they are (the stand-in writes them so anyway).</summary>
        public static string ConvertDictionaryToString(Dictionary<string, string> members, bool convertValues)
        {
            return ConvertDictionaryToString(members);
        }
    }
}
