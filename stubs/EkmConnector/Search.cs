// Stand-in of the EKM connector client library: repository queries (see Server.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using com.melmedex.ingress.connector.model;

namespace com.melmedex.ingress.client.api.search
{
    public enum Condition { Is, Contains, Matches, IsNotBefore, IsNotAfter }

    public enum QueryMatch { ALL_CONDITIONS, ANY_CONDITION }

    /// <summary>One condition: a property of an object compared with a value.</summary>
    public class QueryRow
    {
        internal string Property;
        internal Condition Condition;
        internal string Value;

        /// <summary>True when the object meets the condition; "%" and "*" in a value stand for any text.</summary>
        internal bool Accepts(ModelObject obj)
        {
            List<string> values = Values(obj);
            switch (Condition)
            {
                case Condition.Is:
                    return values.Contains(Value);
                case Condition.Contains:
                case Condition.Matches:
                    string pattern = "^" + Regex.Escape(Value).Replace("%", ".*").Replace("\\*", ".*") + "$";
                    return values.Any(v => Regex.IsMatch(v, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline));
                default:
                    DateTime bound = DateTime.Parse(Value, CultureInfo.CurrentCulture);
                    return values.Select(v => DateTime.Parse(v, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime())
                        .Any(d => Condition == Condition.IsNotBefore ? d >= bound : d <= bound);
            }
        }

        private List<string> Values(ModelObject obj)
        {
            switch (Property)
            {
                case "name": return new List<string> { obj.Name };
                case "type": return new List<string> { obj.GetTypeName() };
                case "modificationTime":
                case "contentModificationTime": return new List<string> { obj.GetModificationTime().ToString("o") };
                case "advancedSearch.property.anyString":
                    List<string> all = obj.Properties.Values.SelectMany(v => v.GetStringList()).ToList();
                    if (obj.IsFile() && obj.Owner != null) all.Add(obj.Owner.ReadText(obj));
                    return all;
                default:
                    Variant value = obj.GetProperty(Property);
                    return value == null ? new List<string>() : value.GetStringList();
            }
        }
    }

    public class QueryOperation
    {
        internal List<QueryRow> Rows = new List<QueryRow>();
        internal QueryMatch Match;

        public void SetAllowChildBasedSearch(bool allow) { }

        public void SetAllowSubExpressionSearch(bool allow) { }

        public void SetMatch(QueryMatch match) { Match = match; }

        public void SetRows(List<QueryRow> rows) { Rows = rows; }
    }

    /// <summary>A search for objects of a type below a folder.</summary>
    public class Query
    {
        internal string TypeName;
        internal QueryOperation Op;
        internal string Path = "/";

        public Query(string typeName) { TypeName = typeName; }

        public QueryRow CreateQueryRow(string property, Condition condition, string value)
        {
            return new QueryRow { Property = property, Condition = condition, Value = value };
        }

        public void SetOp(QueryOperation op) { Op = op; }

        public void SetPath(string path) { Path = string.IsNullOrEmpty(path) ? "/" : path; }

        internal bool Accepts(ModelObject obj)
        {
            if (Op == null || Op.Rows.Count == 0) return true;
            return Op.Match == QueryMatch.ALL_CONDITIONS ? Op.Rows.All(r => r.Accepts(obj)) : Op.Rows.Any(r => r.Accepts(obj));
        }
    }
}

namespace com.melmedex.ingress.client.api.utils
{
    public static class PathUtils
    {
        /// <summary>
        /// Puts a path in the server's form: backslashes become slashes, no trailing slash, and
        /// (if asked) the user's "My Data" folder under its full "/Data" path.
        /// </summary>
        public static string FixUpPath(string path, string user, bool fixDataFolders)
        {
            if (string.IsNullOrEmpty(path)) return "/";
            path = path.Replace('\\', '/');
            if (path.Length > 1) path = path.TrimEnd('/');
            if (fixDataFolders && (path.StartsWith("/My Data") || path.StartsWith("/Shared Data"))) path = "/Data" + path;
            return path;
        }
    }
}
