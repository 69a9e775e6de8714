/*
 * Renders a value as Python-like source text by recursive descent. Dictionaries become {k: v},
 * IronPython sets become {a, b}, other enumerables become [a, b], strings become single-quoted
 * escaped literals, null becomes None, and any other value uses its ToString. Each container
 * formats its keys and elements by calling Format again, so nested containers are rendered to any
 * depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IronPython.Runtime;

namespace Melmedex.ACT.Core.Utilities
{
    internal static class PythonResultFormatter
    {
        public static string Format(object value)
        {
            // The dictionary test must come first because a dictionary is also IEnumerable and
            // would otherwise print as a bracketed list of keys.
            if (value is System.Collections.IDictionary)
            {
                var dict = value as System.Collections.IDictionary;
                StringBuilder sb = new StringBuilder();
                sb.Append("{");
                foreach (var key in dict.Keys)
                {
                    // A length of 1 means only the opening brace has been written, so the first
                    // entry gets no separator; two entries give "{a: 1, b: 2}".
                    if (sb.Length != 1)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(Format(key));
                    sb.Append(": ");
                    sb.Append(Format(dict[key]));
                }
                sb.Append("}");
                return sb.ToString();
            }
            else if (value is SetCollection)
            {
                // Sets are tested before the general IEnumerable branch so that they print in
                // braces rather than brackets, in enumeration order.
                var set = value as System.Collections.IEnumerable;
                StringBuilder sb = new StringBuilder();
                sb.Append("{");
                foreach (var key in set)
                {
                    if (sb.Length != 1)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(Format(key));
                }
                sb.Append("}");
                return sb.ToString();
            }
            else if (value is System.Collections.IEnumerable)
            {
                var dict = value as System.Collections.IEnumerable;
                StringBuilder sb = new StringBuilder();
                // Strings are enumerables of characters, so they are singled out here by type name
                // and written as one quoted literal instead of a list of characters.
                if (value.GetType().Name != "String")
                {
                    sb.Append("[");
                    foreach (var key in dict)
                    {
                        if (sb.Length != 1)
                        {
                            sb.Append(", ");
                        }
                        sb.Append(Format(key));
                    }
                    sb.Append("]");
                }
                else
                {
                    sb.Append("'");
                    var escaped = value.ToString();
                    // Backslashes are escaped before anything else so the backslashes added by the
                    // later replacements are not doubled again; "it's" becomes 'it\'s'.
                    escaped = escaped.Replace("\\", "\\\\");
                    escaped = escaped.Replace("'", "\\'");
                    escaped = escaped.Replace("\r\n", "\\r\\n");
                    escaped = escaped.Replace("\r", "\\r");
                    escaped = escaped.Replace("\n", "\\n");
                    escaped = escaped.Replace("\t", "\\t");
                    escaped = escaped.Replace("\b", "\\b");
                    sb.Append(escaped);
                    sb.Append("'");
                }
                return sb.ToString();
            }
            else if (value == null)
            {
                // `is` is false for null, so a null value passes every branch above and lands
                // here.
                return "None";
            }
            else
            {
                // Any other value is written as its own ToString text, without quotes.
                return value.ToString();
            }
        }
    }
}
