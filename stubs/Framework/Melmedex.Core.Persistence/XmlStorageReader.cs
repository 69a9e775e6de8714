// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Xml;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Core.Persistence
{
    /// <summary>Reads a saved project file: its root object and the objects in it.</summary>
    public partial class XmlStorageReader
    {
        private XmlStorageReader(XmlDocument document) { RootStorageObject = new XmlStorageObject(document.DocumentElement); }

        public XmlStorageObject RootStorageObject { get; private set; }

        public static XmlStorageReader CreateFromXmlFile(string path)
        {
            var document = new XmlDocument();
            document.Load(path);
            return new XmlStorageReader(document);
        }
    }
}
