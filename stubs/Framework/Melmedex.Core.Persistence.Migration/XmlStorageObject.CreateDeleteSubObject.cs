// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using System.Xml;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class XmlStorageObject
    {
        public IStorageObjectWriter CreateSubObject(string name)
        {
            var child = element.OwnerDocument.CreateElement(name);
            element.AppendChild(child);
            return new XmlStorageObject(child);
        }

        public void DeleteSubObject(string name, string subName)
        {
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == name && e.GetAttribute("sub-name") == subName).ToList())
                element.RemoveChild(child);
        }

        public System.Collections.Generic.IEnumerable<StorageValue> Values
        {
            get { return element.Attributes.OfType<XmlAttribute>().Where(a => a.Name != "sub-name").Select(a => new StorageValue(a.Name, a.Value)).ToList(); }
        }
    }
}
