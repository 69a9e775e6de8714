// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Melmedex.Utilities
{
    public partial class Features
    {
        private readonly HashSet<string> enabledByDefault = new HashSet<string>();

        /// <summary>Reads an add-in's feature file, an embedded resource: &lt;Features&gt;&lt;Feature Name="..." Enabled="true|false"/&gt;...</summary>
        public void LoadFeaturesFromAssembly(Assembly assembly, string resourceName)
        {
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null) throw new FileNotFoundException("The assembly holds no feature file " + resourceName + ".");
                foreach (XElement feature in XDocument.Load(stream).Root.Elements("Feature"))
                    if ((bool?)feature.Attribute("Enabled") == true) lock (enabledByDefault) enabledByDefault.Add((string)feature.Attribute("Name"));
            }
        }

        private bool IsEnabledByDefault(string name) { lock (enabledByDefault) return enabledByDefault.Contains(name); }
    }
}
