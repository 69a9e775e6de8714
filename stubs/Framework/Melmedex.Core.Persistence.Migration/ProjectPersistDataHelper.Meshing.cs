// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;

namespace Melmedex.Core.Persistence.Migration
{
    public static partial class ProjectPersistDataHelper
    {
        /// <summary>Reads name="value" pairs (the values XML-escaped) into a dictionary that keeps their order.</summary>
        public static OrderedDictionary ConvertStringToDictionary(string data)
        {
            var members = new OrderedDictionary();
            foreach (Match m in Member.Matches(data ?? string.Empty))
                members[m.Groups[1].Value] = Unescape(m.Groups[2].Value);
            return members;
        }

        /// <summary>The generic form, picked for a Dictionary over the non-generic one.</summary>
        public static string ConvertDictionaryToString(Dictionary<string, string> members)
        {
            return ConvertDictionaryToString((IDictionary<string, string>)members);
        }

        public static string ConvertDictionaryToString(IDictionary members)
        {
            return string.Join(" ", members.Keys.Cast<object>().Select(k =>
                k + "=\"" + SecurityElement.Escape(ConvertObjectToString(members[k])) + "\""));
        }

        /// <summary>The items of a saved list (["a", "b"]).</summary>
        public static IList ConvertStringToList(string text)
        {
            return ScriptSyntaxHelper.ConvertStringToList(text);
        }

        /// <summary>A list written as ConvertStringToList reads it.</summary>
        public static string ConvertListToString(IList items)
        {
            return "[" + string.Join(", ", items.Cast<object>().Select(i => "\"" + ConvertObjectToString(i) + "\"")) + "]";
        }

        /// <summary>A value as saved: invariant text, booleans as True/False, null as empty.</summary>
        public static string ConvertObjectToString(object value)
        {
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
