// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Xml;

namespace Melmedex.WBDBMigrate.Parameters
{
    /// <summary>A legacy parameter: its id and its XML element.</summary>
    public partial class ParameterR11
    {
        public ParameterR11(string id, XmlNode xmlNode)
        {
            Id = id;
            XmlNode = xmlNode;
        }

        public string Id { get; private set; }
        public XmlNode XmlNode { get; private set; }

        /// <summary>The value of the named attribute of the parameter's element, if it has one.</summary>
        public bool TryGetAttributeValue(string name, ref string value)
        {
            XmlAttribute attribute = XmlNode.Attributes == null ? null : XmlNode.Attributes[name];
            if (attribute == null)
                return false;
            value = attribute.Value;
            return true;
        }
    }
}
