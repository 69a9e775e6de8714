/*
 * Within each CFX solution container in the persisted XML, redirects references from the old
 * CFXSolutionData object to the CFXSolution object, editing member-data strings as text. Visit
 * collects the CFXSolutionProperties, SolutionDataLink, CFXSolution and CFXSolutionData object
 * storages of a container and runs two rewrites, each only when both objects it needs are present.
 * The first rewrites DataLinks keys that refer to a CFXSolutionData value so that they use the
 * persistent id of the container's "<name> Provider" CFXSolution object, and patches the link
 * object to match. The second copies into CFXSolution any DataConnections entries of
 * CFXSolutionData that it lacks. GetSerializedDictionaryFromMemberDataProperty cuts the braced
 * dictionary text out of member data for both rewrites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.Core.Locale;
using Melmedex.Core;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.CFX.CFXCore.Migration
{
    public class CFXSolutionDataMigrationHandler : MigrationHandlerBase
    {
        public CFXSolutionDataMigrationHandler(string fullyQualifiedHandlerName)
            : base(fullyQualifiedHandlerName, PersistenceScope.FILE)
        {
        }

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            // The root and the Containers node return true so that the visit reaches each
            // Container.
            if (storage.Name == "Storage" || storage.Name == "Containers")
            {
                return true;
            }
            else if (storage.Name == "Container")
            {
                MethodResult<string> result = storage.TryReadString("container-type");
                if (result.Success && "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer".Equals(result.ResultObject))
                {
                    IStorageObjectWriter cfxSolutionPropertiesStorage = null;
                    IStorageObjectWriter cfxSolutionDataLinkStorage = null;

                    IStorageObjectWriter cfxSolutionStorage = null;
                    IStorageObjectWriter cfxSolutionDataStorage = null;
                    
                    // If several objects share a class-type, the last one seen is the one kept.
                    foreach (IStorageObjectWriter objectStorage in storage.Objects)
                    {
                        if (objectStorage.Name.Equals("Object"))
                        {
                            string objectType = objectStorage.ReadString("class-type");
                            if (objectType == "CFXSolutionProperties")
                            {
                                cfxSolutionPropertiesStorage = objectStorage;
                            }
                            else if (objectType == "SolutionDataLink")
                            {
                                cfxSolutionDataLinkStorage = objectStorage;
                            }
                            else if (objectType == "CFXSolution")
                            {
                                cfxSolutionStorage = objectStorage;
                            }
                            else if (objectType == "CFXSolutionData")
                            {
                                cfxSolutionDataStorage = objectStorage;
                            }
                        }
                    }

                    // Both objects are needed because the link object's member data is patched
                    // with the new keys computed from CFXSolutionProperties.
                    if (cfxSolutionPropertiesStorage != null && cfxSolutionDataLinkStorage != null)
                    {
                        SwitchCFXSolutionDataReferencesToBeCFXSolutionReferences(cfxSolutionPropertiesStorage, cfxSolutionDataLinkStorage);
                    }

                    // Connections are merged only when both the source and the target objects
                    // exist in this container.
                    if (cfxSolutionStorage != null && cfxSolutionDataStorage != null)
                    {
                        AddCFXSolutionDataConnectionKeysToCFXSolution(cfxSolutionDataStorage, cfxSolutionStorage);
                    }
                }

                return false;// don't need to visit container objects.
            }
            else
            {
                return base.Visit(storage, context);
            }
        }

        /// <summary>
        /// For each DataLinks key, the first two characters are dropped to get the referred
        /// persistent id. For example, key "$$17" looks up id "17". If that reference is
        /// CFXSolutionData in container "CFX", the id of the CFXSolution object "CFX Provider" (say
        /// 9) is fetched, and the key becomes "$$9". Keys that do not resolve to CFXSolutionData,
        /// or whose provider has no persistent id, are kept unchanged.
        /// </summary>
        private void SwitchCFXSolutionDataReferencesToBeCFXSolutionReferences(IStorageObjectWriter cfxSolutionPropertiesStorage, IStorageObjectWriter cfxSolutionDataLinkStorage)
        {
            MethodResult<string> cfxSolutionPropertiesMemberData = cfxSolutionPropertiesStorage.TryReadString("member-data");
            if (cfxSolutionPropertiesMemberData.Success)
            {
                string serializedDataLinks = GetSerializedDictionaryFromMemberDataProperty(cfxSolutionPropertiesMemberData.ResultObject, "DataLinks");
                Dictionary<string, string> newDataLinks = new Dictionary<string, string>();
                IDictionary dataLinksDictionary = ProjectPersistDataHelper.ConvertStringToDictionary(serializedDataLinks);
                foreach (DictionaryEntry entry in dataLinksDictionary)
                {
                    string dataLinkKey = (string)entry.Key;
                    string dataIdOfMovedValue = dataLinkKey;
                    // Substring(2) assumes every key has at least two characters; the rewritten
                    // keys use the same "$$" prefix.
                    string dataIdOfReferredValue = dataLinkKey.Substring(2);

                    DataReference referredVal = MigrationManager.GetUnboundDataReference(new PersistentDataId(dataIdOfReferredValue));
                    if (referredVal != null && "CFXSolutionData" == referredVal.DataIdentifier.Type)
                    {
                        string containerName = referredVal.DataIdentifier.ContainerName;                        
                        DataIdentifier addinDataProviderObjectId = new DataIdentifier(containerName, "CFXSolution", String.Format(CultureInfo.InvariantCulture, "{0} Provider", containerName));

                        PersistentDataId persistentId = MigrationManager.GetPersistentId(addinDataProviderObjectId);
                        if (persistentId != null)
                        {
                            dataIdOfMovedValue = String.Format(CultureInfo.InvariantCulture, "$${0}", persistentId.Id);

                            // The link's member data is re-read on each matching key, so
                            // replacements from earlier keys build up in what is written back.
                            MethodResult<string> memberDataResult = cfxSolutionDataLinkStorage.TryReadString("member-data");
                            if (memberDataResult.Success)
                            {
                                string memberDataString = memberDataResult.ResultObject;
                                string oldMemberDataString = dataLinkKey;
                                string newMemberDataString = dataIdOfMovedValue;
                                // String.Replace changes every occurrence of the old key text. The
                                // next line turns every "CFXSolutionData" in the link data into
                                // "CFXSolution".
                                string updatedMemberDataString = memberDataString.Replace(oldMemberDataString, newMemberDataString);
                                updatedMemberDataString = updatedMemberDataString.Replace("CFXSolutionData", "CFXSolution");
                                cfxSolutionDataLinkStorage.WriteString("member-data", updatedMemberDataString);
                            }
                        }
                    }
                    // Every entry, moved or not, goes into the new map with its original value.
                    // Two old keys that resolve to the same provider would produce the same new
                    // key, and Add would throw.
                    newDataLinks.Add(dataIdOfMovedValue, (string) entry.Value);
                }

                string modifiedDataLinksString = ProjectPersistDataHelper.ConvertDictionaryToString(newDataLinks, false);
                // The old dictionary text is swapped for the rebuilt one inside the full
                // member-data string, leaving the other properties as they were.
                string updatedCFXSolutionPropertiesMemberDataString = cfxSolutionPropertiesMemberData.ResultObject.Replace(serializedDataLinks, modifiedDataLinksString);
                cfxSolutionPropertiesStorage.WriteString("member-data", updatedCFXSolutionPropertiesMemberDataString);
            }
        }

        /// <summary>
        /// Merges CFXSolutionData's DataConnections into CFXSolution's. Keys CFXSolution already
        /// has keep their existing values, and new keys are appended. If the source has no
        /// connections, nothing is written.
        /// </summary>
        private void AddCFXSolutionDataConnectionKeysToCFXSolution(IStorageObjectWriter cfxSolutionDataStorage, IStorageObjectWriter cfxSolutionStorage)
        {
            MethodResult<string> cfxSolutionDataMemberData = cfxSolutionDataStorage.TryReadString("member-data");
            if (cfxSolutionDataMemberData.Success)
            {
                string serializedDataConnections = GetSerializedDictionaryFromMemberDataProperty(cfxSolutionDataMemberData.ResultObject, "DataConnections");
                IDictionary dataConnectionDictionary = ProjectPersistDataHelper.ConvertStringToDictionary(serializedDataConnections);

                if (dataConnectionDictionary.Count != 0)
                {
                    // Read the Member Data specifically for the CFXSolution and CFXSolutionData addin data objects. 
                    MethodResult<string> cfxSolutionMemberData = cfxSolutionStorage.TryReadString("member-data");
                    if (cfxSolutionMemberData.Success)
                    {
                        string serializedCFXSolutionDataConnections = GetSerializedDictionaryFromMemberDataProperty(cfxSolutionMemberData.ResultObject, "DataConnections");
                        Dictionary<string, string> dataConnectionsForCFXSolution = new Dictionary<string, string>();
                        IDictionary cfxSolutionConnectionsDictionary = ProjectPersistDataHelper.ConvertStringToDictionary(serializedCFXSolutionDataConnections);
                        foreach (DictionaryEntry connectionsForCFXSolution in cfxSolutionConnectionsDictionary)
                        {
                            dataConnectionsForCFXSolution.Add((string)connectionsForCFXSolution.Key, (string)connectionsForCFXSolution.Value);
                        }
                        foreach (DictionaryEntry entry in dataConnectionDictionary)
                        {
                            if (!dataConnectionsForCFXSolution.ContainsKey((string)entry.Key))
                            {
                                dataConnectionsForCFXSolution.Add((string)entry.Key, (string) entry.Value);
                            }
                        }

                        // The merged map is serialized and replaces only the old DataConnections
                        // text within CFXSolution's member data.
                        string modifiedDataConnectionsString = ProjectPersistDataHelper.ConvertDictionaryToString(dataConnectionsForCFXSolution);
                        string updatedCFXSolutionMemberDataString = cfxSolutionMemberData.ResultObject.Replace(serializedCFXSolutionDataConnections, modifiedDataConnectionsString);
                        cfxSolutionStorage.WriteString("member-data", updatedCFXSolutionMemberDataString);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text from the first '{' after the first occurrence of propertyName through
        /// the first '}' after that occurrence, braces included. For example,
        /// "X=1;DataLinks={a:1};" with "DataLinks" gives "{a:1}". Because the first '}' ends the
        /// cut, a dictionary containing braces would be cut short. If propertyName is absent,
        /// IndexOf returns -1 and the next IndexOf call throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetSerializedDictionaryFromMemberDataProperty(string memberData, string propertyName)
        {
            int indexOfDataObjectProperty = memberData.IndexOf(propertyName);
            int indexOfStart = memberData.IndexOf('{', indexOfDataObjectProperty);
            int indexOfEnd = memberData.IndexOf('}', indexOfDataObjectProperty);
            return memberData.Substring(indexOfStart, indexOfEnd - indexOfStart + 1);
        }
    }
}
