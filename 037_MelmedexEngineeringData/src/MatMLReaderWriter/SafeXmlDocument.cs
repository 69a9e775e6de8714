/*
 * An XmlDocument that wraps four calls in a per-instance lock: appending a child, creating
 * attributes, creating elements and creating a navigator. Other inherited members are not
 * overridden here.
 */
using System.Xml;
using System.Xml.XPath;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    /// <summary>
    /// An XmlDocument whose node creation and navigation calls are serialized with a lock.
    /// </summary>
    public class SafeXmlDocument : XmlDocument
    {
        protected readonly object _classLock = new object();

        public SafeXmlDocument()
        {
        }

        public override XmlNode AppendChild(XmlNode newChild)
        {
            lock (_classLock)
            {
                return base.AppendChild(newChild);
            }
        }

        public override XmlAttribute CreateAttribute(string prefix, string localName, string namespaceURI)
        {
            lock (_classLock)
            {
                return base.CreateAttribute(prefix, localName, namespaceURI);
            }
        }

        public override XmlElement CreateElement(string prefix, string localName, string namespaceURI)
        {
            lock (_classLock)
            {
                return base.CreateElement(prefix, localName, namespaceURI);
            }
        }

        /// <summary>
        /// The lock covers only creating the navigator; using the returned navigator afterwards is
        /// outside it.
        /// </summary>
        public override XPathNavigator CreateNavigator()
        {
            lock (_classLock)
            {
                return base.CreateNavigator();
            }
        }
    }
}
