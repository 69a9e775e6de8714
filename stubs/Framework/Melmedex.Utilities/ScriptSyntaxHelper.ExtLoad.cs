// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ScriptSyntaxHelper
    {
        /// <summary>The items of a list written as "[a, b]" or "a, b".</summary>
        public static List<string> ConvertStringToList(string text)
        {
            string body = (text ?? string.Empty).Trim().TrimStart('[').TrimEnd(']');
            return body.Length == 0 ? new List<string>() : body.Split(',').Select(s => s.Trim().Trim('"', '\'')).ToList();
        }
    }
}
