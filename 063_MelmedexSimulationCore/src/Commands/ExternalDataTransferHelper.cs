/*
 * Copies External Data input files into a data transfer directory and inspects the External Data
 * XML that describes them. ObtainTransferDataFromUpstreamContainer resolves the upstream output
 * XML and requires it to exist on disk. ProcessInputFilesDataTransfer then checks every listed
 * input file and passes the paths to CopyAndUpdateInputFiles. That method copies each file and
 * calls UpdateExternalLoadXMLFilePath whenever a copy's name differs from its source. The Has*
 * methods each load the XML afresh and answer one question about its FilesData, FileDataProperty
 * or ColumnData elements, so callers can decide whether a file fits their cell.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Melmedex.Simulation.Core.Commands
{
    #region External Data wbCell Utilities

    internal static class ExternalDataTransferHelper
    {
        /// <summary>
        /// Obtains the transfer data from the upstream container.
        /// </summary>
        /// <param name="transferData">The transfer data.</param>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        /// <param name="dataTransferFilesDirectory">The data transfer files directory.</param>
        /// <returns></returns>
        internal static string ObtainTransferDataFromUpstreamContainer(DataReference transferData, IFullContext context,
            DataContainerReference container, string dataTransferFilesDirectory)
        {
            // TransferFile is the upstream output reference; a null reference means no output has
            // been produced yet, and it is reported as a user-readable failure before any property
            // read on it.
            DataReference sourceTransferDataReference =
                (DataReference)DataModelHelper.GetProperty<DataReference>(context, transferData, "TransferFile");
            // Validate whether the source data transfer file is available
            if (sourceTransferDataReference == null)
            {
                throw new UserReadableFailureException(Message.Format("Cannot refresh the Setup cell. Output has not been generated from the External Data system. Please try 'Update' on the External Data system."));
            }
            // The returned path is the upstream file itself; nothing is copied here, and
            // dataTransferFilesDirectory takes no part in the result.
            string sourceDataTransferFilePath = (string)DataModelHelper.GetProperty<string>(context, sourceTransferDataReference, "Location");

            if (!File.Exists(sourceDataTransferFilePath))
            {
                throw new UserReadableFailureException(Message.Format("Cannot refresh {0}. Output file : {1} of External Data system does not exist",
                    FormatUtilities.FormatComponentDisplayName(container), sourceDataTransferFilePath));
            }

            return sourceDataTransferFilePath;
        }

        /// <summary>
        /// Copies and updates the input files.
        /// </summary>
        /// <param name="outputFilePath">The output file path.</param>
        /// <param name="inputFiles">The input files.</param>
        /// <param name="dataTransferFilesDirectory">The data transfer files directory.</param>
        /// <param name="container">The container.</param>
        internal static void CopyAndUpdateInputFiles(string outputFilePath, List<string> inputFiles, string dataTransferFilesDirectory, DataContainerReference container)
        {
            // copy all the input files from their original location to the data transfer directory
            List<string> inputFileToCopyList = new List<string>();
            // This is the position of the current file in inputFiles. It is incremented for every
            // file, renamed or not, so it stays the index of the matching node in the list built
            // by UpdateExternalLoadXMLFilePath. Example: with three inputs where only the third
            // destination name differs from its source name, the rewrite uses index 2.
            int inputFileCount = 0;

            foreach (string inputFilePath in inputFiles)
            {
                // The destinations chosen so far are passed along, and each new one is added right
                // after, so later calls see every earlier choice.
                string inputFilePathToCopy = ModelSourceHelper.BuildUniqueFileNameToCopy(dataTransferFilesDirectory, inputFilePath, inputFileToCopyList);
                inputFileToCopyList.Add(inputFilePathToCopy);

                // The Location attribute needs changing only when the copied name differs from the
                // source name. The XML rewrite comes before the copy, so a rewrite failure stops
                // the loop before this file is copied.
                if (!(Path.GetFileName(inputFilePath) == Path.GetFileName(inputFilePathToCopy)))
                {
                    UpdateExternalLoadXMLFilePath(outputFilePath, inputFilePathToCopy, inputFileCount);
                }

                inputFileCount++;

                try
                {
                    // Overwrite is true, so an existing destination of the same name is replaced;
                    // any copy failure is rethrown with the component name, both paths and the
                    // original message.
                    File.Copy(inputFilePath, inputFilePathToCopy, true);
                }
                catch (Exception e)
                {
                    throw new UserReadableFailureException(Message.Format("Cannot refresh {0}. Copying of the input file {1} to {2} failed. Reason : {3}",
                        FormatUtilities.FormatComponentDisplayName(container), inputFilePath, inputFilePathToCopy, e.Message));
                }
            }
        }

        /// <summary>
        /// Processes the input files data transfer.
        /// </summary>
        /// <param name="outputFilePath">The output file path.</param>
        /// <param name="transferData">The transfer data.</param>
        /// <param name="context">The context.</param>
        /// <param name="container">The container.</param>
        /// <param name="dataTransferFilesDirectory">The data transfer files directory.</param>
        internal static void ProcessInputFilesDataTransfer(string outputFilePath, DataReference transferData, IFullContext context,
            DataContainerReference container, string dataTransferFilesDirectory)
        {
            // Every InputFiles entry must exist on disk before any is copied: the first missing
            // one throws, so nothing is copied and the output XML stays unchanged.
            List<DataReference> inputFileDataReferenceList =
                (List<DataReference>)DataModelHelper.GetProperty<List<DataReference>>(context, transferData, "InputFiles");

            List<string> inputFiles = new List<string>();

            foreach (DataReference inputFileDataReference in inputFileDataReferenceList)
            {
                string inputFilePath = (string)DataModelHelper.GetProperty<string>(context, inputFileDataReference, "Location");

                if (!File.Exists(inputFilePath))
                {
                    throw new UserReadableFailureException(Message.Format("Cannot refresh {0}. Input file : {1} of {2} does not exist.",
                        FormatUtilities.FormatComponentDisplayName(container),
                        inputFilePath, FormatUtilities.FormatComponentDisplayName(transferData.Container)));
                }

                inputFiles.Add(inputFilePath);
            }

            CopyAndUpdateInputFiles(outputFilePath, inputFiles, dataTransferFilesDirectory, container);
        }

        /// <summary>
        /// Updates the external load XML file path.
        /// </summary>
        /// <param name="xmlFile">The XML file.</param>
        /// <param name="newFileName">Name of the new file.</param>
        /// <param name="index">The index.</param>
        internal static void UpdateExternalLoadXMLFilePath(string xmlFile, string newFileName, int index)
        {
            // The XML is loaded and candidate nodes are gathered per FileData in document order:
            // the FileData itself, then its SupportFile descendants, then the OutputFile elements
            // under its OutputFiles descendants. The node at index gets its Location attribute
            // set, and the document is saved back to the same file.
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // while loading; every loader in this class uses the same setting.
            doc.XmlResolver = null;
            doc.Load(xmlFile);
            List<XmlNode> nodes = new List<XmlNode>();

            // GetElementsByTagName matches descendants at any depth, not only children, so nested
            // elements of these names are collected as well.
            XmlNodeList fileDataNodes = doc.GetElementsByTagName("FileData");
            foreach (XmlNode fileData in fileDataNodes)
            {
                nodes.Add(fileData);

                XmlElement fileDataEle = fileData as XmlElement;

                if (fileDataEle != null)
                {
                    XmlNodeList supportFileNodes = fileDataEle.GetElementsByTagName("SupportFile");
                    foreach (XmlNode supportFileNode in supportFileNodes)
                    {
                        nodes.Add(supportFileNode);
                    }

                    XmlNodeList outputFilesNodes = fileDataEle.GetElementsByTagName("OutputFiles");

                    foreach (XmlNode outputFilesNode in outputFilesNodes)
                    {
                        XmlElement outputFilesEle = outputFilesNode as XmlElement;

                        if (outputFilesEle != null)
                        {
                            XmlNodeList outputFileNodes = outputFilesEle.GetElementsByTagName("OutputFile");

                            foreach (XmlNode outputFileNode in outputFileNodes)
                            {
                                nodes.Add(outputFileNode);
                            }
                        }
                    }
                }
            }

            // index counts across all FileData blocks. An index at or past the count throws
            // ArgumentOutOfRangeException, and the file is not saved. Example: two FileData each
            // holding one SupportFile give [FileData1, Support1, FileData2, Support2], so index 2
            // selects FileData2.
            XmlNode node = nodes[index];

            if (node.Attributes != null)
            {
                // A node without a Location attribute is left as it is, yet the document is still
                // saved.
                XmlNode xn = node.Attributes.GetNamedItem("Location");

                if (xn != null)
                {
                    // Only the file name is stored, e.g. D:\work\dt\load_1.csv becomes load_1.csv,
                    // so the attribute carries no directory part.
                    xn.Value = Path.GetFileName(newFileName);
                }
            }

            doc.Save(xmlFile);
        }

        /// <summary>
        /// Checks the external data file has ECAD format data in it.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        internal static bool HasECADData(string filePath)
        {
            // Matches are exact and case-sensitive against the FormatType attribute of any
            // FileDataProperty element.
            List<String> formatTypesToCheck = new List<string>
            {
                "PRIREZA ANF",
                "Cadence BRD",
                "Cadence MCM",
                "Cadence SIP",
                "ODB++ TGZ",
                "BOOL",
                "COND"
            };

            return HasFormatType(filePath, formatTypesToCheck);
        }

        /// <summary>
        /// Checks the external data file has Thickness data in it.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        internal static bool HasThickness(string filePath)
        {
            // Gives true when any ColumnData DataType attribute equals this name exactly.
            List<String> dataTypesToCheck = new List<string>
            {
                "Thickness"
            };

            return HasDataType(filePath, dataTypesToCheck);
        }

        /// <summary>
        /// Checks the external data file has MaterialFieldData true in FileDataProperty.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        internal static bool HasMaterialFieldData(string filePath)
        {

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filePath);
                XmlElement root = xmlDoc.DocumentElement;
                // The absolute path matches only when the root element is ExternalLoadData; a
                // document with another root yields no nodes, and the method returns false.
                XmlNodeList nodes = root.SelectNodes("/ExternalLoadData/FilesData/FileData/FileDataProperty");

                foreach (XmlNode node in nodes)
                {
                    XmlElement eNode = node as XmlElement;

                    if (eNode != null)
                    {
                        var applicableToMaterialField = eNode.GetAttribute("MaterialFieldData");
                        bool hasMaterialFieldData = false;

                        // Only the first FileDataProperty element decides. A parseable value is
                        // returned as is, and a missing or unparseable attribute returns false
                        // without looking at later elements; GetAttribute gives an empty string
                        // for a missing attribute. Boolean.TryParse accepts true or false in any
                        // letter case.
                        if (Boolean.TryParse(applicableToMaterialField, out hasMaterialFieldData))
                        {
                            return hasMaterialFieldData;
                        }
                        else
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any load or query failure, such as a missing file or malformed XML, is written
                // to the console and rethrown unchanged, so callers see the original exception;
                // the other Has methods do the same.
                Console.WriteLine(ex.ToString());
                throw;
            }
            return false;
        }

        /// <summary>
        /// Checks the external data file has Load data in it.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        internal static bool HasLoad(string filePath)
        {
            // Thickness is not in this list, so a file with only thickness columns gives false
            // here and true from HasThickness; the Setup helper's rejection rests on that pair.
            List<String> dataTypesToCheck = new List<string>
            {
                "Temperature",
                "Pressure",
                "Heat Transfer Coefficient",
                "Heat Flux",
                "Heat Generation",
                "Heat Rate",
                "Displacement",
                "Velocity",
                "Force",
                "Stress",
                "Strain",
                "Body Force Density"
            };

            return HasDataType(filePath, dataTypesToCheck);
        }

        /// <summary>
        /// Checks whether the specified data types to check has matching Data Types 
        /// which are part of External data.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="dataTypesToCheck">The data types to check.</param>
        /// <returns></returns>
        private static bool HasDataType(string filePath, List<string> dataTypesToCheck)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filePath);
                XmlElement root = xmlDoc.DocumentElement;
                // Returns true on the first ColumnData whose DataType is in the list; a missing
                // DataType gives an empty string, which matches no entry.
                XmlNodeList nodes = root.SelectNodes("/ExternalLoadData/FilesData/FileData/FileDataProperty/ColumnsData/ColumnData");

                foreach (XmlNode node in nodes)
                {
                    XmlElement eNode = node as XmlElement;

                    if (eNode != null)
                    {
                        var type = eNode.GetAttribute("DataType");

                        if (dataTypesToCheck.Contains(type))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }

            // Reached when no column matches, including when the file has no ColumnData at all.
            return false;
        }

        /// <summary>
        /// Checks the specified format types.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="formatTypesToCheck">The format types to check.</param>
        /// <returns></returns>
        private static bool HasFormatType(string filePath, List<string> formatTypesToCheck)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filePath);
                XmlElement root = xmlDoc.DocumentElement;
                // The first FileDataProperty whose FormatType is in the list ends the search with
                // true; otherwise every element is checked and false is returned.
                XmlNodeList nodes = root.SelectNodes("/ExternalLoadData/FilesData/FileData/FileDataProperty");

                foreach (XmlNode node in nodes)
                {
                    XmlElement eNode = node as XmlElement;

                    if (eNode != null)
                    {
                        var type = eNode.GetAttribute("FormatType");

                        if (formatTypesToCheck.Contains(type))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }

            return false;
        }

        /// <summary>
        /// Checks the specified file has no files in it.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public static bool HasNoFilesInExternalLoadData(string filePath)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filePath);
                XmlElement root = xmlDoc.DocumentElement;
                // Returns true if any FilesData element has a Count attribute of exactly the text
                // 0. A missing Count, or a value such as 00 or 1, does not count as empty, and the
                // FileData children themselves are never counted.
                XmlNodeList nodes = root.SelectNodes("/ExternalLoadData/FilesData");

                foreach (XmlNode node in nodes)
                {
                    XmlElement eNode = node as XmlElement;

                    if (eNode != null)
                    {
                        var type = eNode.GetAttribute("Count");

                        if (type == "0")
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }

            return false;
        }

    }
    #endregion
}
