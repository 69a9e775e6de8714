/*
 * Reads an external-data XML file's regions (field identifiers with mesh IDs) and each region's
 * variables, with two interchangeable backends behind one abstract parser. One backend passes the
 * file to a Melviren mapping system and reads its 1-based result collections. The other loads the
 * XML itself and walks FilesData/FileData/FileDataProperty nodes. On both, PutFile must run first,
 * because it creates the mapping system or loads the document that every later call reads. The XML
 * backend sorts identifiers by ordinal order and renumbers mesh IDs by sorted position, so
 * GetVariablesForMeshID expects IDs taken from GetFieldIdentifiers.
 */
using System.Collections.Generic;
using Melmedex.Common.Interop.MelvirenCoreObjects;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Common.Interop.MappingWrapper;
using System;
using System.Xml;

namespace Melmedex.MultiphysicsCoupling.Wrappers
{
    /// <summary>
    /// Contract for both backends: call PutFile once, then the query methods in any order;
    /// GetFieldIdentifiers returns parallel lists where index k of one pairs with index k of the
    /// other.
    /// </summary>
    abstract class ExtDataXmlFileParser
    {
        /// <summary>
        /// Data-model reference whose "Location" property holds the path of the XML file to read.
        /// </summary>
        internal DataReference xmlFileRef;

        public abstract void PutFile();

        /// <summary>
        /// The two out lists are parallel: meshIDsIntColl[k] is the ID to pass to
        /// GetVariablesForMeshID for the region named fieldIdentifiers[k].
        /// </summary>
        public abstract void GetFieldIdentifiers(out List<int> meshIDsIntColl, out List<string> fieldIdentifiers);

        /// <summary>
        /// The three out lists are parallel, one entry per variable, so entry i of each describes
        /// the same variable.
        /// </summary>
        public abstract void GetVariablesForMeshID(int id, out List<string> variables, out List<int> transferTypes, out List<int> variableTypes);

        public abstract bool ValidateFormat();
        public abstract bool UpstreamHasExternalData();

        /// <summary>
        /// Only stores the reference; nothing is read from the file until PutFile runs.
        /// </summary>
        protected ExtDataXmlFileParser(DataReference fileRef)
        {
            xmlFileRef = fileRef;
        }

    }

    /// <summary>
    /// Reads the data through the external mapping system. The Melviren collections it uses are
    /// indexed from 1.
    /// </summary>
    class MapperExtDataXmlFileParser:ExtDataXmlFileParser
    {
        /// <summary>
        /// Both stay null until PutFile runs; every query method dereferences mappingSystem, so
        /// calling one before PutFile fails.
        /// </summary>
        private MelvirenMappingManager mappingManager;
        private IMelvirenMappingSystem mappingSystem;

        public MapperExtDataXmlFileParser(DataReference fileRef):base(fileRef)
        {
            
        }


        public override void PutFile()
        {
            
            try
            {
                // A new manager and system are created on each PutFile call, replacing any earlier
                // ones.
                mappingManager = new MelvirenMappingManager();
                mappingSystem = mappingManager.CreateSystem();
            }
            catch(Exception)
            {
                throw new Exception("Error initializing the mapper");
            }

            // The path is read from the data model at call time, so a changed Location is picked
            // up on the next PutFile.
            string fileLocation = DataModelHelper.GetProperty<string>(
                CurrentContext.AsQueryContext,
                xmlFileRef,
                "Location");

            try
            {
                // Registers the file with the mapping system under the TARGET_FILE_RESULTS key;
                // later get_ calls query what the system read from it.
                mappingSystem.set_FileInfo(FileInfoKey.TARGET_FILE_RESULTS, fileLocation);
            }
            catch (Exception)
            {
                throw new Exception("Mapper error when adding External Data XML file.");
            }
        }

        public override void GetFieldIdentifiers(out List<int> meshIDsIntColl, out List<string> fieldIdentifiers)
        {
            string filePath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, xmlFileRef, "Location");

            IMelvirenBSTRColl meshIdsBstrColl = null;
            IMelvirenIntColl meshIdsIntColl;
            try
            {
                // The string collection is filled through the ref argument while the returned int
                // collection holds the matching mesh IDs at the same 1-based positions.
                meshIdsIntColl = mappingSystem.get_FieldIdentifiers(filePath, ref meshIdsBstrColl);
            }
            catch (Exception)
            {
                throw new Exception("Mapper error when calling get_FieldIdentifiers");
            }

            meshIDsIntColl = new List<int>();
            fieldIdentifiers = new List<string>();
            // Melviren collections are 1-based, so the loop runs 1..Count inclusive; with Count 3
            // it reads positions 1, 2 and 3.
            for (uint meshCounter = 1; meshCounter <= (uint)meshIdsBstrColl.Count; meshCounter++)
            {
                // Only entries the mapping system reports as master are kept; each kept ID and
                // name are added together, so the two output lists stay aligned.
                if (mappingSystem.get_IsMaster(meshIdsBstrColl[meshCounter]))
                {
                    meshIDsIntColl.Add(meshIdsIntColl[meshCounter]);
                    fieldIdentifiers.Add(meshIdsBstrColl[meshCounter]);
                }
            }
        }

        public override void GetVariablesForMeshID(int id, out List<string> variables, out List<int> transferTypes, out List<int> variableTypes)
        {
            IMelvirenBSTRColl nameColl = null;
            IMelvirenIntColl transferTypeC = null, variableTypeC = null;
            try
            {
                // The three collections come back through ref arguments and are parallel, one
                // entry per variable of the given mesh.
                mappingSystem.get_VariablesForMeshId(id, ref nameColl, ref transferTypeC, ref variableTypeC);
            }
            catch(Exception)
            {
                throw new Exception("Mapper error when calling VariablesForMeshId");
            }


            // Converts to 0-based .NET lists so callers index them from 0 like the XML backend's
            // results.
            variables = ConvertFromMelvirenBSTRColl(nameColl);
            transferTypes = ConvertFromMelvirenIntColl(transferTypeC);
            variableTypes = ConvertFromMelvirenIntColl(variableTypeC);
        }

        public override bool ValidateFormat()
        {
            List<string> fieldIdentifiers;
            List<int> meshIDsIntColl;

            // Checks only the master meshes that GetFieldIdentifiers returns.
            GetFieldIdentifiers(out meshIDsIntColl, out fieldIdentifiers);
            foreach(int region in meshIDsIntColl)
            {
                try
                {
                    // Stops at the first mesh whose format is not XML_FORMAT and returns false;
                    // true needs every listed mesh to be XML.
                    if (mappingSystem.get_FileFormatForMeshId(region) != FileFormatTypes.XML_FORMAT)
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    throw new Exception("Mapper error when calling get_FileFormatForMeshId");
                }
            }

            return true;
        }

        public override bool UpstreamHasExternalData()
        {
            // This backend never reports missing upstream data.
            return true;
        }

        private static List<string> ConvertFromMelvirenBSTRColl(IMelvirenBSTRColl melvirenBSTRColl)
        {
            List<string> returnValue = new List<string>();

            // MelvirenString collection starts at 1:
            for (uint i =0; i < melvirenBSTRColl.Count; i++)
            {
                // Shifts by one for the 1-based source: with Count 2, items [1] and [2] go to list
                // positions 0 and 1.
                returnValue.Add(melvirenBSTRColl[(uint)(i+1)]);
            }

            return returnValue;
        }

        private static List<int> ConvertFromMelvirenIntColl(IMelvirenIntColl melvirenIntColl)
        {
            List<int> returnValue = new List<int>();

            for(uint i = 0; i < melvirenIntColl.Count; i++)
            {
                // Same 1-based to 0-based shift as for the string collection.
                returnValue.Add(melvirenIntColl[(uint)(i+1)]);
            }

            return returnValue;

        }
    }

    class SCAddinExtDataXmlFileParser : ExtDataXmlFileParser
    {
        /// <summary>
        /// Set by PutFile; GetRootNode reads it, so every query method needs PutFile to have run
        /// first.
        /// </summary>
        private XmlDocument extDataXmlFile;

        public SCAddinExtDataXmlFileParser(DataReference fileRef) : base(fileRef)
        {
        }

        public override void PutFile()
        {
            string filePath = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, xmlFileRef, "Location");
            extDataXmlFile = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs or entities
            // that the file references.
            extDataXmlFile.XmlResolver = null;
            // The file is parsed once here and the loaded document is reused by every later query.
            extDataXmlFile.Load(filePath);
        }

        public override void GetFieldIdentifiers(out List<int> meshIDsIntColl, out List<string> fieldIdentifiers)
        {
            meshIDsIntColl = null;
            fieldIdentifiers = null;

            XmlNode rootNode = GetRootNode();

            // Without FilesData both out lists stay null when passed to SortRegionLists.
            XmlNode filesDataNode = rootNode.SelectSingleNode("FilesData");
            if (filesDataNode != null)
            {
                XmlNodeList filesNodes = filesDataNode.SelectNodes("FileData");
                if (filesNodes == null)
                {
                    throwExceptionCorruptXml();
                }

                meshIDsIntColl = new List<int>();
                fieldIdentifiers = new List<string>();
                // Positions in document order; SortRegionLists replaces them with positions in
                // sorted order, so these values are never returned.
                int meshIdCounter = 0;
                foreach (XmlNode fileXmlNode in filesNodes)
                {
                        meshIDsIntColl.Add(meshIdCounter);
                        XmlNode fileDataProp = fileXmlNode.SelectSingleNode("FileDataProperty");
                        if (fileDataProp != null && fileDataProp.Attributes != null)
                        {
                            fieldIdentifiers.Add(fileDataProp.Attributes["FileIdentifier"].Value);
                        }
                        else
                        {
                            // Every FileData must carry a FileDataProperty element; otherwise the
                            // whole read aborts.
                            throwExceptionCorruptXml();
                        }

                        meshIdCounter++;
                }
            }

            // Example: identifiers "f:B","f:A" with IDs 0,1 come back as "f:A","f:B" with IDs 0,1,
            // so each ID equals its region's sorted position.
            SortRegionLists(ref meshIDsIntColl, ref fieldIdentifiers);
        }

        public override void GetVariablesForMeshID(int id, out List<string> variables, out List<int> transferTypes, out List<int> variableTypes)
        {
            List<int> meshIDsIntColl;
            List<string> fieldIdentifiers;
            // Rebuilds the sorted identifier/ID pairing so that id means the same region here as
            // in GetFieldIdentifiers.
            GetFieldIdentifiers(out meshIDsIntColl, out fieldIdentifiers);

            // These stay null unless some FileData node's identifier maps to id.
            variables = null;
            transferTypes = null;
            variableTypes = null;
            XmlNode rootNode = GetRootNode();

            XmlNode filesDataNode = rootNode.SelectSingleNode("FilesData");
            if (filesDataNode != null)
            {
                XmlNodeList filesNodes = filesDataNode.SelectNodes("FileData");
                if (filesNodes == null)
                {
                    throwExceptionCorruptXml();
                }
                else
                {
                    foreach (XmlNode fileXmlNode in filesNodes)
                    {
                        string currentFileIdentifier = string.Empty;
                        XmlNode fileDataProp = fileXmlNode.SelectSingleNode("FileDataProperty");
                        if (fileDataProp != null && fileDataProp.Attributes != null)
                        {
                            currentFileIdentifier = fileDataProp.Attributes["FileIdentifier"].Value;
                        }
                        else
                        {
                            throwExceptionCorruptXml();
                        }
                        // Maps this node to its sorted position; e.g. with nodes "f:B","f:A", id 1
                        // selects the first node "f:B".
                        if (meshIDsIntColl[fieldIdentifiers.IndexOf(currentFileIdentifier)] == id)
                        {
                            // Fresh lists for the matching node, so only its columns are returned.
                            variables = new List<string>();
                            transferTypes = new List<int>();
                            variableTypes = new List<int>();
                            XmlNodeList columnNodes = fileXmlNode.SelectNodes("FileDataProperty/ColumnsData/ColumnData");
                            if (columnNodes != null)
                            {
                                foreach (XmlNode columnData in columnNodes)
                                {
                                    if (columnData.Attributes != null)
                                    {
                                        // Columns whose DataType is "Not Used" in any letter case
                                        // are skipped.
                                        if (columnData.Attributes["DataType"].Value.ToLowerInvariant() !=
                                            "Not Used".ToLowerInvariant())
                                        {
                                            string columnDataType = columnData.Attributes["DataType"].Value;
                                            int physicalType = 0;
                                            // Case-insensitive reverse lookup of the DataType text
                                            // among the dictionary's names; physicalType stays 0
                                            // when none matches, since 0 is not a key.
                                            foreach (int key in MapperInterface.physicalTypesDictionary().Keys)
                                            {
                                                if (MapperInterface.physicalTypesDictionary()[key].ToLowerInvariant() ==
                                                    columnDataType.ToLowerInvariant())
                                                {
                                                    physicalType = key;
                                                }
                                            }
                                            // A column whose DataType names no known physical type
                                            // is dropped rather than treated as an error.
                                            if (physicalType != 0)
                                            {
                                                // Variable name is the file identifier plus the
                                                // column identifier, e.g. "f:A" and "Col1" give
                                                // "f:A:Col1".
                                                variables.Add(currentFileIdentifier + ":" +
                                                              columnData.Attributes["Identifier"].Value);
                                                transferTypes.Add(physicalType);
                                                // This backend reports 0 as the variable type of
                                                // every column.
                                                variableTypes.Add(0);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        throwExceptionCorruptXml();
                                    }
                                }
                            }
                            else
                            {
                                throwExceptionCorruptXml();
                            }
                        }
                    }
                }
            }

            // Reorders all three lists by variable name, keeping them parallel.
            SortVariableLists(ref variables, ref transferTypes, ref variableTypes);
        }

        public override bool ValidateFormat()
        {
            bool retVal = true;
            XmlNode rootNode = GetRootNode();

            XmlNode filesDataNode = rootNode.SelectSingleNode("FilesData");
            if (filesDataNode != null)
            {
                XmlNodeList filesNodes = filesDataNode.SelectNodes("FileData");
                if (filesNodes != null)
                {
                    foreach (XmlNode fileXmlNode in filesNodes)
                    {
                        XmlNode fileDataProp = fileXmlNode.SelectSingleNode("FileDataProperty");
                        if (fileDataProp != null && fileDataProp.Attributes != null)
                        {
                            // Exact, case-sensitive match; the loop continues after a mismatch, so
                            // a later node without FileDataProperty still throws.
                            if (fileDataProp.Attributes["FormatType"].Value != "AXDT")
                            {
                                retVal = false;
                            }
                        }
                        else
                        {
                            throwExceptionCorruptXml();
                        }
                    }
                }
            }
            else
            {
                // Unlike the query methods, format validation treats a missing FilesData node as a
                // corrupt file.
                throwExceptionCorruptXml();
            }

            return retVal;
        }

        public override bool UpstreamHasExternalData()
        {
            bool retVal = true;
            XmlNode rootNode = GetRootNode();
            XmlNode filesDataNode = rootNode.SelectSingleNode("FilesData");
            // Returns false only when FilesData exists and its Count attribute is exactly "0";
            // with no FilesData node the result is true.
            if (filesDataNode != null && filesDataNode.Attributes["Count"].Value == "0")
            {
                retVal = false;
            }
            return retVal;
        }

        private XmlNode GetRootNode()
        {
            // Takes the first ExternalLoadData element in document order, at any depth.
            XmlNode rootNode = extDataXmlFile.GetElementsByTagName("ExternalLoadData")[0];

            return rootNode;
        }

        private static void throwExceptionCorruptXml()
        {
            // Every corrupt-structure case raises this same generic exception.
            throw new Exception("Corrupt external data XML file");
        }

        private static void SortVariableLists(ref List<string> varNames, ref List<int> varPhysTypes, ref List<int> varTypes)
        {

            // Works on copies so the original lists can serve as the lookup table while sorting.
            List<string> sortedVarNames = new List<string>(varNames);
            List<int> sortedVarPhysTypes = new List<int>(varPhysTypes);
            List<int> sortedVarTypes = new List<int>(varTypes);

            //we want to sort everything based off on the names
            sortedVarNames.Sort(CompareStrings);

            //sort the other two
            for (int i = 0; i < sortedVarPhysTypes.Count; i++)
            {
                // Each sorted name's type comes from that name's original index; e.g. names
                // "b","a" with types 9,1 sort to "a","b" with types 1,9.
                sortedVarPhysTypes[i] = varPhysTypes[varNames.IndexOf(sortedVarNames[i])];
            }

            for (int j = 0; j < sortedVarTypes.Count; j++)
            {
                sortedVarTypes[j] = varTypes[varNames.IndexOf(sortedVarNames[j])];
            }

            //arrays will now hold members sorted.
            varNames = sortedVarNames;
            varPhysTypes = sortedVarPhysTypes;
            varTypes = sortedVarTypes;
        }

        /// <summary>
        /// Sorts the names and renumbers the IDs 0..n-1, so after the call an ID is the region's
        /// position in sorted order.
        /// </summary>
        private static void SortRegionLists(ref List<int> fieldIDs, ref List<string> regionNames)
        {
            List<string> sortedRegionNames = new List<string>(regionNames);
            List<int> sortedFieldIDs = new List<int>(fieldIDs);

            //we want to sort everything based off on the names
            sortedRegionNames.Sort(CompareStrings);

            //renumber the other list
            for (int i = 0; i < sortedFieldIDs.Count; i++)
            {
                sortedFieldIDs[i] = i;
            }

            //arrays will now hold members sorted.
            fieldIDs = sortedFieldIDs;
            regionNames = sortedRegionNames;
        }

        private static int CompareStrings(string string1, string string2)
        {
            // Ordinal comparison orders by character code, so "Zone" sorts before "alpha" and the
            // result does not depend on culture.
            int strCompare = string.Compare(string1, string2, StringComparison.Ordinal);
            return strCompare;
        }
    }
}
