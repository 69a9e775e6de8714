// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using System.Xml;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class XmlStorageObject
    {
        /// <summary>The child object of that name; null where there is none.</summary>
        public IStorageObjectReader ReadSubObject(string name)
        {
            XmlElement child = element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == name);
            return child == null ? null : new XmlStorageObject(child);
        }
    }
}
