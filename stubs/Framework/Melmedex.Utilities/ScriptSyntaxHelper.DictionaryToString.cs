// Stand-in of the host framework (see README): written from part 017's calls.
using System.Collections;
using System.Globalization;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ScriptSyntaxHelper
    {
        /// <summary>Writes a dictionary as "key = value; key = value", the form ConvertStringToDictionary reads.</summary>
        public static string ConvertDictionaryToString(this IDictionary dictionary)
        {
            return ConvertDictionaryToString(dictionary, true);
        }

        /// <summary>As above; with convertValues false the values are taken as the text they already are.</summary>
        public static string ConvertDictionaryToString(IDictionary dictionary, bool convertValues)
        {
            return string.Join("; ", dictionary.Keys.Cast<object>()
                .Select(key => key + " = " + (convertValues ? System.Convert.ToString(dictionary[key], CultureInfo.InvariantCulture) : (string)dictionary[key])));
        }
    }
}
