// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Xml;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class XmlStorageObject
    {
        /// <summary>The stored object that holds this one, or null.</summary>
        public XmlStorageObject ParentObject
        {
            get { return element.ParentNode is XmlElement ? new XmlStorageObject((XmlElement)element.ParentNode) : null; }
        }
    }
}
