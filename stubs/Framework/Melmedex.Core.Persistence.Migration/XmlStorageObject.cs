// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Xml;
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>A stored object of a project file: an XML element whose attributes are its strings and whose child elements are its objects.</summary>
    public partial class XmlStorageObject : IStorageObjectWriter
    {
        private readonly XmlElement element;

        public XmlStorageObject(XmlElement element) { this.element = element; }

        public string Name { get { return element.Name; } }
        public string SubName { get { return element.GetAttribute("sub-name"); } }

        public IEnumerable<IStorageObjectWriter> Objects
        {
            get
            {
                foreach (XmlNode child in element.ChildNodes)
                    if (child is XmlElement) yield return new XmlStorageObject((XmlElement)child);
            }
        }

        IEnumerable<IStorageObjectReader> IStorageObjectReader.Objects { get { return Objects; } }

        public string ReadString(string key)
        {
            if (!element.HasAttribute(key)) throw new KeyNotFoundException(Name + " stores no '" + key + "'.");
            return element.GetAttribute(key);
        }

        public MethodResult<string> TryReadString(string key)
        {
            return element.HasAttribute(key) ? new MethodResult<string>(true, element.GetAttribute(key)) : new MethodResult<string>(false, null);
        }

        public void WriteString(string key, string value) { element.SetAttribute(key, value); }
    }
}
