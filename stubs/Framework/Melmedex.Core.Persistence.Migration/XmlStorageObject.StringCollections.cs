// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using Melmedex.Utilities;

namespace Melmedex.Core.Persistence.Migration
{
    /// <summary>A list of strings is a child element named by its key, one &lt;Item&gt; a string.</summary>
    public partial class XmlStorageObject
    {
        private XmlElement Collection(string key)
        {
            return element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == key && e.GetAttribute("collection") == "true");
        }

        public ReadOnlyCollection<string> ReadStringCollection(string key)
        {
            XmlElement list = Collection(key);
            // An object that stores no such list has an empty one (an add-in writes a list only where it has items).
            if (list == null) return new List<string>().AsReadOnly();
            return list.ChildNodes.OfType<XmlElement>().Select(e => e.InnerText).ToList().AsReadOnly();
        }

        public MethodResult<ReadOnlyCollection<string>> TryReadStringCollection(string key)
        {
            return Collection(key) == null ? new MethodResult<ReadOnlyCollection<string>>(false, null) : new MethodResult<ReadOnlyCollection<string>>(true, ReadStringCollection(key));
        }

        public void WriteStringCollection(string key, IEnumerable<string> values)
        {
            XmlElement list = Collection(key);
            if (list != null) element.RemoveChild(list);
            list = element.OwnerDocument.CreateElement(key);
            list.SetAttribute("collection", "true");
            foreach (string value in values)
            {
                XmlElement item = element.OwnerDocument.CreateElement("Item");
                item.InnerText = value;
                list.AppendChild(item);
            }
            element.AppendChild(list);
        }

        public void RenameSubObject(string oldName, string oldSubName, string newName, string newSubName)
        {
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == oldName && e.GetAttribute("sub-name") == oldSubName).ToList())
            {
                XmlElement renamed = element.OwnerDocument.CreateElement(newName);
                foreach (XmlAttribute attribute in child.Attributes) renamed.SetAttribute(attribute.Name, attribute.Value);
                renamed.SetAttribute("sub-name", newSubName);
                while (child.HasChildNodes) renamed.AppendChild(child.FirstChild);
                element.ReplaceChild(renamed, child);
            }
        }
    }
}
