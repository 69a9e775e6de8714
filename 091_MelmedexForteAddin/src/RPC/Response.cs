using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Melmedex.ForteAddin.RPC
{
    /// <summary>
    /// The answer of a FORTE session: its XML as a tree whose nodes are listed in document order (Output.Nodes, the
    /// root first); each node has its name, its attributes and the indices of its children.
    /// </summary>
    public class Response
    {
        private string text;

        public ResponseTree Output { get; private set; }

        /// <summary>Whether the session reports the call failed (root attribute status="error").</summary>
        public bool IsError { get; private set; }

        public static Response Parse(string xml)
        {
            XElement root = XElement.Parse(xml);
            var response = new Response { text = xml.Trim(), Output = new ResponseTree() };
            response.Output.Add(root);
            response.IsError = (string)root.Attribute("status") == "error";
            return response;
        }

        public override string ToString() { return text; }
    }

    public class ResponseTree
    {
        public List<ResponseNode> Nodes { get; } = new List<ResponseNode>();

        internal int Add(XElement element)
        {
            var node = new ResponseNode { Name = element.Name.LocalName };
            int index = Nodes.Count;
            Nodes.Add(node);
            foreach (XAttribute attribute in element.Attributes())
                node.Attributes.Add(new ResponseAttribute { Name = attribute.Name.LocalName, Value = attribute.Value });
            foreach (XElement child in element.Elements())
                node.ChildrenIds.Add(Add(child));
            return index;
        }
    }

    public class ResponseNode
    {
        public string Name { get; set; }
        public List<ResponseAttribute> Attributes { get; } = new List<ResponseAttribute>();
        public List<int> ChildrenIds { get; } = new List<int>();
    }

    public class ResponseAttribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
