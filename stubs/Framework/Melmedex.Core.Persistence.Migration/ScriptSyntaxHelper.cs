// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections;
using System.Linq;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>Reads values written in the journal's script syntax.</summary>
    public static partial class ScriptSyntaxHelper
    {
        /// <summary>The items of a list written as ["a", "b"] (or a, b), without their quotes.</summary>
        public static IList ConvertStringToList(string text)
        {
            string body = (text ?? string.Empty).Trim().TrimStart('[').TrimEnd(']');
            return body.Split(',').Select(s => s.Trim().Trim('"', '\'')).Where(s => s.Length > 0).ToList();
        }

        /// <summary>The members of an object's saved data (name="value" pairs), in their order.</summary>
        public static IDictionary ConvertStringToDictionary(string text)
        {
            return ProjectPersistDataHelper.ConvertStringToDictionary(text);
        }

        /// <summary>Members written back as an object's saved data.</summary>
        public static string ConvertDictionaryToString(IDictionary members)
        {
            return ProjectPersistDataHelper.ConvertDictionaryToString(members);
        }
    }
}
