// Stand-in of the outside CCL library (Melviren.CCL): a small replacement holding the members the CFX add-ins
// call. It reads CCL text (objects "TYPE: Name" ... "END", parameters "Name = Value", "\" continuing a line),
// keeps it as a tree, and answers queries by path ("/TYPE: Name/TYPE/Parameter"), writing it back as CCL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melviren.CCL
{
    /// <summary>A failure of the CCL library: text it cannot read or a path it does not hold.</summary>
    public class CCLAPIException : Exception
    {
        public CCLAPIException(string message) : base(message) { }
    }

    /// <summary>A tree of CCL objects and parameters.</summary>
    public class CCLAPI
    {
        private sealed class Node
        {
            public string Header;
            public readonly List<Node> Children = new List<Node>();
            public readonly List<KeyValuePair<string, string>> Parameters = new List<KeyValuePair<string, string>>();

            public string Type { get { int colon = Header.IndexOf(':'); return colon < 0 ? Header : Header.Substring(0, colon).Trim(); } }
        }

        private readonly Node root = new Node { Header = "" };

        /// <summary>Reads CCL text into the tree; objects already held are merged with the ones read.</summary>
        public void LoadCCLData(string ccl)
        {
            Stack<Node> open = new Stack<Node>();
            open.Push(root);
            string pending = "";
            foreach (string raw in (ccl ?? "").Replace("\r", "").Split('\n'))
            {
                string line = pending + raw.Trim();
                pending = "";
                if (line.EndsWith("\\"))
                {
                    pending = line.Substring(0, line.Length - 1).TrimEnd() + " ";
                    continue;
                }
                if (line.Length == 0 || line.StartsWith("#") || line.StartsWith(">") || line.StartsWith("!")) continue;
                if (line.StartsWith("&replace")) line = line.Substring(8).Trim();
                int eq = line.IndexOf('=');
                if (line == "END")
                {
                    if (open.Count == 1) throw new CCLAPIException("END without an object.");
                    open.Pop();
                }
                else if (line.EndsWith(":") || (line.Contains(":") && (eq < 0 || line.IndexOf(':') < eq) && IsHeader(line)))
                {
                    string header = Normalize(line.EndsWith(":") ? line.Substring(0, line.Length - 1) : line);
                    Node parent = open.Peek();
                    Node child = parent.Children.FirstOrDefault(c => c.Header == header);
                    if (child == null) parent.Children.Add(child = new Node { Header = header });
                    open.Push(child);
                }
                else if (eq > 0)
                {
                    SetParameter(open.Peek(), line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
                }
                else
                {
                    throw new CCLAPIException("Cannot read the CCL line '" + line + "'.");
                }
            }
            if (open.Count != 1) throw new CCLAPIException("An object is not closed with END.");
        }

        private static bool IsHeader(string line)
        {
            // "TYPE: Name" with an upper-case type.
            string type = line.Substring(0, line.IndexOf(':')).Trim();
            return type.Length > 0 && type == type.ToUpperInvariant();
        }

        private static string Normalize(string header)
        {
            int colon = header.IndexOf(':');
            return colon < 0 ? header.Trim() : header.Substring(0, colon).Trim() + ":" + header.Substring(colon + 1).Trim();
        }

        private static void SetParameter(Node node, string name, string value)
        {
            int i = node.Parameters.FindIndex(p => p.Key == name);
            if (i >= 0) node.Parameters[i] = new KeyValuePair<string, string>(name, value);
            else node.Parameters.Add(new KeyValuePair<string, string>(name, value));
        }

        private static string[] Split(string path)
        {
            return (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
        }

        private Node FindObject(IEnumerable<string> segments)
        {
            Node node = root;
            foreach (string segment in segments)
            {
                string header = Normalize(segment);
                node = node.Children.FirstOrDefault(c => c.Header == header);
                if (node == null) return null;
            }
            return node;
        }

        private bool TryGetParameter(string path, out Node owner, out string name)
        {
            string[] segments = Split(path);
            owner = null;
            name = null;
            if (segments.Length == 0) return false;
            owner = FindObject(segments.Take(segments.Length - 1));
            name = segments[segments.Length - 1];
            string n = name;
            return owner != null && owner.Parameters.Any(p => p.Key == n);
        }

        public bool IsObject(string path)
        {
            return Split(path).Length > 0 && FindObject(Split(path)) != null;
        }

        public bool HavePath(string path)
        {
            Node owner;
            string name;
            return IsObject(path) || TryGetParameter(path, out owner, out name);
        }

        public string GetStringValue(string path)
        {
            Node owner;
            string name;
            if (!TryGetParameter(path, out owner, out name)) throw new CCLAPIException("No parameter '" + path + "'.");
            return owner.Parameters.First(p => p.Key == name).Value;
        }

        public bool GetLogicalValue(string path)
        {
            string value = GetStringValue(path).Trim().ToLowerInvariant();
            return value == "on" || value == "true" || value == "yes" || value == "t";
        }

        public void SetStringValue(string path, string value)
        {
            string[] segments = Split(path);
            if (segments.Length == 0) throw new CCLAPIException("No path given.");
            Node owner = FindObject(segments.Take(segments.Length - 1));
            if (owner == null) throw new CCLAPIException("No object '" + path + "'.");
            SetParameter(owner, segments[segments.Length - 1], value);
        }

        public void CreateParam(string path, string value)
        {
            SetStringValue(path, value);
        }

        public void CreateObject(string path)
        {
            Node node = root;
            foreach (string segment in Split(path))
            {
                string header = Normalize(segment);
                Node child = node.Children.FirstOrDefault(c => c.Header == header);
                if (child == null) node.Children.Add(child = new Node { Header = header });
                node = child;
            }
        }

        public void DeleteObj(string path)
        {
            string[] segments = Split(path);
            Node parent = FindObject(segments.Take(segments.Length - 1));
            string header = segments.Length == 0 ? null : Normalize(segments[segments.Length - 1]);
            if (parent == null || parent.Children.RemoveAll(c => c.Header == header) == 0)
                throw new CCLAPIException("No object '" + path + "'.");
        }

        public void DeleteParam(string path)
        {
            Node owner;
            string name;
            if (!TryGetParameter(path, out owner, out name)) throw new CCLAPIException("No parameter '" + path + "'.");
            owner.Parameters.RemoveAll(p => p.Key == name);
        }

        /// <summary>The paths of the child objects of an object.</summary>
        public string[] GetChildObjects(string path)
        {
            Node node = FindObject(Split(path));
            if (node == null) throw new CCLAPIException("No object '" + path + "'.");
            string prefix = "/" + string.Join("/", Split(path));
            return node.Children.Select(c => prefix + "/" + c.Header).ToArray();
        }

        /// <summary>The paths of all objects of a type, anywhere in the tree.</summary>
        public string[] GetObjectsByType(string type)
        {
            List<string> found = new List<string>();
            Collect(root, "", type, found);
            return found.ToArray();
        }

        private static void Collect(Node node, string path, string type, List<string> found)
        {
            foreach (Node child in node.Children)
            {
                string childPath = path + "/" + child.Header;
                if (child.Type == type) found.Add(childPath);
                Collect(child, childPath, type, found);
            }
        }

        /// <summary>All the CCL held.</summary>
        public string GetExpandedCCL()
        {
            StringBuilder text = new StringBuilder();
            foreach (Node child in root.Children) Write(child, 0, text);
            return text.ToString();
        }

        /// <summary>The CCL of one object and what it holds, indented by the given number of levels.</summary>
        public string GetObjectCCL(string path, int indent)
        {
            Node node = FindObject(Split(path));
            if (node == null) throw new CCLAPIException("No object '" + path + "'.");
            StringBuilder text = new StringBuilder();
            Write(node, indent, text);
            return text.ToString();
        }

        private static void Write(Node node, int level, StringBuilder text)
        {
            string pad = new string(' ', 2 * level);
            int colon = node.Header.IndexOf(':');
            text.Append(pad).Append(colon < 0 ? node.Header : node.Header.Substring(0, colon) + ": " + node.Header.Substring(colon + 1)).AppendLine(colon < 0 ? ":" : "");
            foreach (KeyValuePair<string, string> parameter in node.Parameters)
                text.Append(pad).Append("  ").Append(parameter.Key).Append(" = ").AppendLine(parameter.Value);
            foreach (Node child in node.Children) Write(child, level + 1, text);
            text.Append(pad).AppendLine("END");
        }
    }
}
