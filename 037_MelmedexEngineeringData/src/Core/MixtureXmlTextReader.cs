/*
 * Parses mixture XML text into the mixture and material objects. LoadXml loads the string into an
 * XmlDocument, walks each Mixture element under EngineeringData/Mixtures, and builds one material
 * per Materials/Material child from its Name and Source text. It fills either a whole collection
 * or one named mixture. CanRead checks raw text without throwing and reports the format and the
 * root version attribute when the text qualifies.
 */
using System;
using System.IO;
using System.Xml;

using Melmedex.EngineeringData.DataProvider.Attributes;
using Melmedex.EngineeringData.DataProvider.Interfaces;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// Reads mixtures, and the materials they are made of, from an XML source.
    /// </summary>
    [SupportedFormat("MixML10", "Melmedex Mixture 1.0 Files", "xml", "Read mixtures from a file.")]
    [ImportReader("MelmedexMixtureReader", "", EngineeringDataType.Mixture)]
    public partial class MixtureXmlTextReader : IReaderWriterItf, ICanRead
    {
        public MixtureXmlTextReader()
        {
        }

        /// <summary>
        /// Fills either a single mixture, selected by name, or a collection of mixtures from the XML source.
        /// </summary>
        public void LoadXml(string source, object target, string type, string name, object metaContainer)
        {
            if (String.IsNullOrEmpty(source))
                throw new ArgumentNullException("The source must be provided.");
            // The target's runtime type picks the branch below; a name is only required when a
            // single mixture is requested.
            if (!(target is IMixture) && !(target is IMixtureColl))
                throw new ArgumentException("Only able to read data for a mixture or the collection of mixtures.");
            if (target is IMixture && String.IsNullOrEmpty(name))
                throw new ArgumentException("The request to fill an IMixture requires that the name of the mixture in the source be provided.");

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the source are not fetched
            // during Load.
            doc.XmlResolver = null;
            doc.Load(new StringReader(source));

            // Every Mixture element is appended in document order, with no check for repeated
            // names. Each one needs a Name child, and each Material needs both Name and Source, or
            // the InnerText access throws.
            if (target is IMixtureColl)
            {
                XmlNodeList mixtureNodes = doc.SelectNodes("//EngineeringData/Mixtures/Mixture");
                foreach (XmlNode mixtureNode in mixtureNodes)
                {
                    IMixture mixture = new MixtureClass();
                    mixture.DisplayName = mixtureNode.SelectSingleNode("./Name").InnerText;
                    XmlNodeList materialNodes = mixtureNode.SelectNodes("./Materials/Material");
                    foreach (XmlNode materialNode in materialNodes)
                    {
                        IMaterial material = new MaterialClass();
                        material.DisplayName = materialNode.SelectSingleNode("./Name").InnerText;
                        material.Source = materialNode.SelectSingleNode("./Source").InnerText;
                        mixture.Add(material);
                    }
                    (target as IMixtureColl).Add(mixture);
                }
            }
            else
            {
                XmlNode mixtureNode = null;
                // The first Mixture whose Name text equals the requested name exactly
                // (case-sensitive) is used; later ones with the same name are ignored. Candidates
                // without a Name child are skipped.
                foreach (XmlNode candidate in doc.SelectNodes("//EngineeringData/Mixtures/Mixture"))
                {
                    XmlNode nameNode = candidate.SelectSingleNode("./Name");
                    if (nameNode != null && nameNode.InnerText == name)
                    {
                        mixtureNode = candidate;
                        break;
                    }
                }
                if (mixtureNode == null)
                    throw new ArgumentException("The requested mixture " + name + " does not exist in the provided source.");

                // Materials are added to the caller's mixture as it is; nothing here clears what
                // it already holds.
                IMixture mixture = target as IMixture;
                mixture.DisplayName = mixtureNode.SelectSingleNode("./Name").InnerText;
                XmlNodeList materialNodes = mixtureNode.SelectNodes("./Materials/Material");
                foreach (XmlNode materialNode in materialNodes)
                {
                    IMaterial material = new MaterialClass();
                    material.DisplayName = materialNode.SelectSingleNode("./Name").InnerText;
                    material.Source = materialNode.SelectSingleNode("./Source").InnerText;
                    mixture.Add(material);
                }
            }
        }

        /// <summary>
        /// Determines whether the raw data holds mixtures with materials, and reports the format and version found.
        /// </summary>
        public bool CanRead(string rawData, out string format, out string version)
        {
            // Outputs are cleared first so every false return leaves both empty.
            format = string.Empty;
            version = string.Empty;
            // Text that is not well-formed XML is reported as not readable by returning false.
            if (String.IsNullOrEmpty(rawData))
                return false;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                // Only XmlException is treated as "not readable"; other failures propagate.
                doc.Load(new StringReader(rawData));
            }
            catch (XmlException)
            {
                return false;
            }
            // The text must contain at least one material inside a mixture. A file with mixtures
            // but no materials returns false.
            XmlNodeList materialNodes = doc.SelectNodes("//EngineeringData/Mixtures/Mixture/Materials/Material");
            if (materialNodes.Count > 0)
            {
                XmlNode rootNode = doc.SelectSingleNode("//EngineeringData");
                // GetAttribute gives an empty string when the root has no version attribute. The
                // root is non-null here because the material match sits beneath it.
                version = (rootNode as XmlElement).GetAttribute("version");
                format = "MixML10";
                return true;
            }
            return false;
        }
    }
}
