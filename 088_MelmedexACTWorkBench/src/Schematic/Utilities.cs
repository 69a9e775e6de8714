/*
 * Holds fixed names for transfer data, objects and properties, plus two static registries filled
 * from XML files that sit beside the executing assembly. ProcessTransferTypesPropertyMap reads one
 * file into transferTypePropertyMap, keyed by transfer type name, with an inner map from property
 * name to data type. ProcessTransferTypesDirectPropertyAccessList reads a second file into
 * transferTypeDirectPropertyAccessList. Both do nothing when their file is absent, and since the
 * collections are static, every load adds to what earlier calls stored.
 * GetTemplateInputTrackingTypeString derives a type name from a template's name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.WorkBench.State;
using Melmedex.Core.DataModel;
using Melmedex.Core;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.WorkBench.Schematic
{
    internal class Utilities
    {
        #region Constants
        internal const string GeneralTransferDataType = "GeneralTransfer";
        internal const string GeneralTransferObjectName = "transferData";
        internal const string GeneralTransferPropertyName = "TransferData";
        internal const string DataReferenceType = "DataReference";
        internal const string DefaultObjectType = "ACTObject";
        internal const string DefaultObjectName = "ACTObject";
        internal const string DefaultSolutionSettingsObjectName = "ACTRSMObject";
        internal const string DefaultBackgroundTaskObjectName = "ACTBackgroundTaskObject";

        internal const string DefaultTransferProperty = "TransferFile";
        internal const string AddinDirName = "ACT";
        internal const string ContainerName = "Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType";

        #endregion

        #region Fields

        internal static object ContainerKey = new object();
        /// <summary>
        /// Outer key is a transfer type's name attribute; inner map goes from property name to a
        /// type string, which is "DataReference" unless the XML gives a type.
        /// </summary>
        internal static Dictionary<string, Dictionary<string, string>> transferTypePropertyMap = new Dictionary<string, Dictionary<string, string>>();
        internal static List<string> transferTypeDirectPropertyAccessList = new List<string>();
        internal static string UpstreamTrackingTypeSuffix = "UpstreamTracker";

        #endregion

        #region Methods

        internal static string GetTemplateInputTrackingTypeString(DataReference template)
        {
            // Only spaces are stripped, not other whitespace: a template named "Static Structural"
            // gives "StaticStructuralUpstreamTracker".
            return string.Format("{0}{1}", template.Name.Replace(" ", ""), UpstreamTrackingTypeSuffix);
        }

        internal static void ProcessTransferTypesPropertyMap()
        {
            // steps:
            // - parse xml
            // - create a structure to store transfer types and properties along with data types
            // - update existing map with new items; add new entries as necessary

            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The path is resolved from the assembly's own folder, so the result does not depend
            // on the process working directory.
            string propertyMapPath = Path.Combine(assemblyPath, "TransferTypePropertyMap.xml");

            if (System.IO.File.Exists(propertyMapPath))
            {
                StreamReader sReader = new StreamReader(propertyMapPath);
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, Load does not fetch external resources that the document
                // refers to.
                xDoc.XmlResolver = null;

                xDoc.Load(sReader);

                foreach (XmlNode tNode in xDoc.SelectNodes("/TransferTypes/TransferType"))
                {
                    // get the data type
                    string transferDataName = "";
                    // A TransferType without a name attribute keeps the empty default as its key.
                    foreach (XmlAttribute att in tNode.Attributes)
                    {
                        switch (att.Name)
                        {
                            case "name":
                                transferDataName = att.Value;
                                break;
                        }
                    }

                    // get properties and their data type
                    Dictionary<string, string> propertyValueMap = new Dictionary<string, string>();

                    foreach (XmlNode propNode in tNode.SelectNodes("Properties/Property"))
                    {
                        string mapItemType = DataReferenceType;
                        // Attributes are read in order and the last one decides. Any attribute
                        // other than "type" resets the type to DataReference, so <Property
                        // type="string" extra="1"> ends up as DataReference.
                        foreach (XmlAttribute att in propNode.Attributes)
                        {
                            switch (att.Name)
                            {
                                case "type":
                                    mapItemType = att.Value;
                                    break;
                                default:
                                    mapItemType = DataReferenceType;
                                    break;
                            }
                        }

                        // The property name is the element's inner text. A name repeated within
                        // one TransferType makes Add throw ArgumentException.
                        propertyValueMap.Add(propNode.InnerText, mapItemType);
                    }

                    // update transfer type map with the new items
                    if (transferTypePropertyMap.ContainsKey(transferDataName))
                    {
                        foreach (KeyValuePair<string, string> kvp in propertyValueMap)
                        {
                            transferTypePropertyMap[transferDataName].Add(kvp.Key, kvp.Value);
                        }
                    }
                    else
                    {
                        // The new dictionary itself is stored, so later merges for this type
                        // change this same instance.
                        transferTypePropertyMap[transferDataName] = propertyValueMap;
                    }
                }
            }
        }

        internal static void ProcessTransferTypesDirectPropertyAccessList()
        {
            // if a transer type exists on this list then we will access all properties directly without datarefernces

            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string directPropertyPath = Path.Combine(assemblyPath, "TransferTypeDirectPropertyAccessList.xml");

            if (System.IO.File.Exists(directPropertyPath))
            {
                StreamReader sReader = new StreamReader(directPropertyPath);
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;

                xDoc.Load(sReader);

                string transferDataName;
                foreach (XmlNode tNode in xDoc.SelectNodes("/TransferTypes/TransferType"))
                {
                    // Here the whole inner text of the element is the type name, unlike the
                    // property map file, which takes it from the name attribute.
                    transferDataName = tNode.InnerText;

                    // The Contains check keeps names unique, so loading the same file again adds
                    // nothing.
                    if (!transferTypeDirectPropertyAccessList.Contains(transferDataName))
                    {
                        transferTypeDirectPropertyAccessList.Add(transferDataName);
                    }
                }
            }
        }

        #endregion
    }
}
