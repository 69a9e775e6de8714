// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using System.Xml.Linq;
using Melmedex.Core.Addins;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    public static partial class TemplatesProcessor
    {
        /// <summary>Adds the system types of a templates file (&lt;AddinTemplates&gt;&lt;Systems&gt;&lt;System Id=".."&gt;) to an
        /// add-in's systems.</summary>
        public static void RegisterTemplate(AddinLoadContext context, TemplatesData systems, string path)
        {
            XElement root = XDocument.Load(path).Root;
            foreach (XElement system in root.Descendants("System"))
            {
                string id = (string)system.Attribute("Id") ?? (string)system.Attribute("Name");
                systems.SystemClasses.RemoveAll(s => s.Id == id);
                systems.SystemClasses.Add(new SystemClass(id));
            }
        }

        /// <summary>Removes a system type from an add-in's systems.</summary>
        public static void UnregisterTemplate(AddinLoadContext context, TemplatesData systems, string systemId)
        {
            systems.SystemClasses.RemoveAll(s => s.Id == systemId);
        }
    }
}
