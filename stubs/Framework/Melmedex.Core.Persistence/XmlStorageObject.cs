// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence
{
    /// <summary>
    /// A saved object of an XML project file, as a migration visitor meets it: an element whose name is
    /// the object's name, its "sub-name" attribute, its values as child &lt;value key=".."&gt; elements
    /// and its child objects as the other child elements.
    /// </summary>
    public partial class XmlStorageObject : IStorageObjectWriter
    {
        private readonly XmlElement element;

        public XmlStorageObject(XmlElement element)
        {
            this.element = element;
        }

        public string Name { get { return element.Name; } }

        public string SubName { get { return element.GetAttribute("sub-name"); } }

        public Version Version
        {
            get { string v = element.GetAttribute("version"); return string.IsNullOrEmpty(v) ? null : new Version(v); }
            set { element.SetAttribute("version", value.ToString()); }
        }

        public IEnumerable<IStorageObjectReader> Objects
        {
            get { return element.ChildNodes.OfType<XmlElement>().Where(e => e.Name != "value").Select(e => (IStorageObjectReader)new XmlStorageObject(e)).ToList(); }
        }

        private XmlElement Value(string key)
        {
            return element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "value" && e.GetAttribute("key") == key);
        }

        public MethodResult<string> TryReadString(string key)
        {
            XmlElement value = Value(key);
            return new MethodResult<string>(value != null, value == null ? null : value.InnerText);
        }

        public string ReadString(string key)
        {
            XmlElement value = Value(key);
            if (value == null) throw new KeyNotFoundException("The stored object " + Name + " has no value " + key + ".");
            return value.InnerText;
        }

        public void WriteString(string key, string value)
        {
            XmlElement node = Value(key);
            if (node == null)
            {
                node = element.OwnerDocument.CreateElement("value");
                node.SetAttribute("key", key);
                element.AppendChild(node);
            }
            node.InnerText = value;
        }

        public IStorageObjectWriter CreateSubObject(string name, string subName)
        {
            XmlElement child = element.OwnerDocument.CreateElement(name);
            child.SetAttribute("sub-name", subName);
            element.AppendChild(child);
            return new XmlStorageObject(child);
        }
    }
}
