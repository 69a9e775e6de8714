/*
 * Static state shared by the custom systems: constants, component template data, and transfer-type
 * lookups read from XML resources embedded in the assembly. Each Process method loads one resource
 * and adds its entries to a static collection. Neither method clears its collection first, so
 * calling one again adds to what is already there.
 */
using Melmedex.Core.DataModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Utilities
{
    internal class Utilities
    {
        internal const string DataReferenceType = "DataReference";
        internal const string DefaultTransferProperty = "TransferFile";
        internal const string ContainerName = "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer";

        internal static List<string> customImageDirectories = new List<string>();

        internal static Object key = Addin.ContainerKey;

        internal static string AddinDirName = Constants.AddinDirName;

        internal static List<ComponentTemplateInformation> componentTemplateInfo = new List<ComponentTemplateInformation>();
        /// <summary>
        /// Maps a transfer type name to a dictionary from property name to property type.
        /// ProcessTransferTypesPropertyMap fills it.
        /// </summary>
        internal static Dictionary<string, Dictionary<string, string>> transferTypePropertyMap = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Transfer type names from the direct-access resource, each listed once.
        /// </summary>
        internal static List<string> transferTypeDirectPropertyAccessList = new List<string>();

        internal static Dictionary<string, string> componentTemplateConfiguration = new Dictionary<string, string>();
        internal static string GetTemplateInputTrackingTypeString(DataReference template)
        {
            // Removes every space from the template name and appends the tracking suffix. For
            // example, "Heat Load" becomes "HeatLoad" followed by the suffix.
            return String.Format("{0}{1}", template.Name.Replace(" ", ""), Commands.CreateGenericTransferComponentCommand.UpstreamTrackingTypeSuffix);
        }

        internal static void ProcessTransferTypesPropertyMap()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Melmedex.ExternalConnectionAddin.ExternalConnectionAddin.ExternalConnectionAddin.CustomSystems.TransferTypePropertyMap.xml");
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            xmlDoc.XmlResolver = null;
            // The stream is disposed once Load returns, because the document then holds the parsed
            // tree.
            using (xmlStream)
            {
                xmlDoc.Load(xmlStream);
            }

            foreach (XmlNode transferType in xmlDoc.SelectNodes("/TransferTypes/TransferType"))
            {
                String transferTypeName = "";
                foreach (XmlAttribute transferTypeAttribute in transferType.Attributes)
                {
                    switch (transferTypeAttribute.Name)
                    {
                        case "name":
                            transferTypeName = transferTypeAttribute.Value;
                            break;
                    }
                }

                Dictionary<string, string> transferTypeProperties = new Dictionary<string, string>();
                foreach (XmlNode property in transferType.SelectNodes("Properties/Property"))
                {
                    // The last attribute decides the type. A "type" attribute sets it, but any
                    // other attribute after it resets it to DataReference. With no attributes the
                    // type stays DataReference.
                    String propertyType = DataReferenceType;
                    foreach (XmlAttribute propertyAttribute in property.Attributes)
                    {
                        switch (propertyAttribute.Name)
                        {
                            case "type":
                                propertyType = propertyAttribute.Value;
                                break;
                            default:
                                propertyType = DataReferenceType;
                                break;
                        }
                    }
                    // Keyed by the element text, so the same property text twice within one
                    // TransferType makes Add throw.
                    transferTypeProperties.Add(property.InnerText, propertyType);
                }
                // Repeated TransferType names merge into one inner dictionary. A property already
                // present under that name makes Add throw.
                if (transferTypePropertyMap.ContainsKey(transferTypeName))
                {
                    foreach (var transferTypeProperty in transferTypeProperties)
                        transferTypePropertyMap[transferTypeName].Add(transferTypeProperty.Key, transferTypeProperty.Value);
                }
                else
                {
                    transferTypePropertyMap[transferTypeName] = transferTypeProperties;
                }
            }
        }

        internal static void ProcessTransferTypesDirectPropertyAccessList()
        {
            Stream xmlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Melmedex.ExternalConnectionAddin.ExternalConnectionAddin.ExternalConnectionAddin.CustomSystems.TransferTypeDirectPropertyAccessList.xml");
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            using (xmlStream)
            {
                xmlDoc.Load(xmlStream);
            }

            foreach (XmlNode transferType in xmlDoc.SelectNodes("/TransferTypes/TransferType"))
            {
                // The whole inner text of each element is taken as the name. The Contains check
                // keeps out duplicates, at a linear search per element.
                String transferTypeName = transferType.InnerText;
                if (!transferTypeDirectPropertyAccessList.Contains(transferTypeName))
                {
                    transferTypeDirectPropertyAccessList.Add(transferTypeName);
                }
            }
        }
    }
}
