// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>
    /// Reads and writes the "member-data" of a saved data object: its members as
    /// name="value" pairs, the values XML-escaped.
    /// </summary>
    public static partial class ProjectPersistDataHelper
    {
        private static readonly Regex Member = new Regex("\\s*([^\\s=]+)=\"([^\"]*)\"");

        public static IDictionary<string, string> GetDataObjectMembers(IStorageObjectWriter storage)
        {
            string data = storage.ReadString("member-data") ?? string.Empty;
            var members = new Dictionary<string, string>();
            int position = 0;
            foreach (Match m in Member.Matches(data))
            {
                if (m.Index != position) throw new FormatException("The member data is not a list of name=\"value\" pairs.");
                members[m.Groups[1].Value] = Unescape(m.Groups[2].Value);
                position = m.Index + m.Length;
            }
            if (data.Substring(position).Trim().Length > 0) throw new FormatException("The member data is not a list of name=\"value\" pairs.");
            return members;
        }

        public static string ConvertDictionaryToString(IDictionary<string, string> members)
        {
            return string.Join(" ", members.Select(p => p.Key + "=\"" + SecurityElement.Escape(p.Value) + "\""));
        }

        private static string Unescape(string value)
        {
            return value.Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
        }
    }
}
