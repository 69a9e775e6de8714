// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    /// <summary>Reads "key = value; key = value" strings.</summary>
    public static partial class ScriptSyntaxHelper
    {
        public static Dictionary<string, string> ConvertStringToDictionary(string text)
        {
            return text.Split(';').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim());
        }
    }
}
