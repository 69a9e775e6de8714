/*
 * Copies an upstream external data system's output (a transfer XML file and its input data files)
 * into one directory under the add-in directory and registers the copies with the project's file
 * manager. The constructor fixes that directory from the container's system id and the transfer
 * identifier. PrepareForNewDataTransfer creates it or unregisters the files already listed for it,
 * and ObtainTransferDataFromUpstreamContainer then fills it. When two input files share a file
 * name, the copies get indexed names, and NameConflict and RenameAXDTFileInXMLFile keep the copied
 * XML in step with those names.
 */
using System.IO;
using System.Xml;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;


namespace Melmedex.MultiphysicsCoupling.Core
{
    internal class ExternalDataInputDataHelper
    {
        private readonly DataContainerReference container;
        private readonly string dataTransferIdentifier;
        private readonly string dataTransferFilesDirectory;


        protected internal ExternalDataInputDataHelper(DataContainerReference container, string dataTransferIdentifier)
        {
            this.container = container;
            this.dataTransferIdentifier = dataTransferIdentifier;
            // The directory path is only computed here; it is created later, by
            // PrepareForNewDataTransfer.
            IFullContext context = (IFullContext)CurrentContext.AsWriteContext;
            var systemId = Addin.GetSystemIdForContainer(this.container);
            var addinDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "SC");
            this.dataTransferFilesDirectory = Path.Combine(addinDirectory, this.dataTransferIdentifier);
        }

        /// <summary>
        /// Reads the upstream XML in place, without copying it. Returns true as soon as any
        /// FileData element has a first FileDataProperty descendant whose CDBUsage attribute is
        /// exactly "ModelCreation". Throws a user-readable failure when the transfer data has no
        /// TransferFile.
        /// </summary>
        internal static bool HasModelCreationData(DataReference transferData)
        {
            var context = (IFullContext)CurrentContext.AsWriteContext;
            var transferXmlFile = DataModelHelper.GetProperty<DataReference>(context,transferData, "TransferFile");
            if (transferXmlFile == null)
            {
                throw new UserReadableFailureException(Message.Format("Cannot refresh the Setup cell. Output has not been generated from the External Data system. Please try 'Update' on the External Data system."));
            }

            string location = DataModelHelper.GetProperty<string>(context,transferXmlFile, "Location");
            try
            {
                var doc = new XmlDocument();
                // With no resolver, external resources referenced by the document are not fetched
                // while it loads.
                doc.XmlResolver = null;
                doc.Load(location);
                if (doc.DocumentElement != null)
                {
                    var fileDataNodes = doc.DocumentElement.GetElementsByTagName("FileData");
                    foreach (XmlNode node in fileDataNodes)
                    {
                        var fileDataElement = node as XmlElement;
                        if (fileDataElement != null)
                        {
                            var filePropNodes = fileDataElement.GetElementsByTagName("FileDataProperty");
                            if (filePropNodes.Count == 0)
                            {
                                // A FileData element with no FileDataProperty can't mark model
                                // creation, so the search moves on to the next element.
                                continue;
                            }
                            var filePropElement = filePropNodes[0] as XmlElement;
                            if (filePropElement != null)
                            {
                                var cdbVal = filePropElement.GetAttribute("CDBUsage");
                                if (cdbVal == "ModelCreation")
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // The exception is written to the console, and the bare throw then rethrows it
                // with its original stack trace.
                System.Console.WriteLine(e.ToString());
                throw;
            }

            return false;
        }
        internal void ValidateInputData(DataContainerReference upstreamSourceContainer)
        {
            System.Console.WriteLine("DataTransfer Directory: " + dataTransferFilesDirectory + " UpstreamSourceContainer : " + upstreamSourceContainer.Name);
        }

        /// <summary>
        /// Returns the directory path in both branches. When the directory already exists, its
        /// files stay on disk and are only unregistered; the later copies overwrite files with the
        /// same names.
        /// </summary>
        internal string PrepareForNewDataTransfer()
        {
            if (!Directory.Exists(dataTransferFilesDirectory))
            {
                Directory.CreateDirectory(dataTransferFilesDirectory);
            }
                //When there is already a data transfer file that is copied in dataTransferFilesDirectory, cleanup
            else
            {
                var filesList = GetFilesForDirectoryQuery.InvokeAndWait(CurrentContext.AsQueryContext, dataTransferFilesDirectory);
                // file references are not obtained via command helper, so it is direct UnregisterFileCommand
                foreach (var fileRef in filesList)
                {
                    UnregisterFileCommand.InvokeAndWait(fileRef, true, true);
                }

            }
            return dataTransferFilesDirectory;
        }


        /// <summary>
        /// Copies and registers the transfer XML first, then each input file, and returns the
        /// registered XML copy. Throws a user-readable failure when there is no TransferFile or
        /// when the source XML file is missing.
        /// </summary>
        internal DataReference ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {
            var context = (IFullContext)CurrentContext.AsWriteContext;
            DataReference transferXml = null;
            var transferXmlFile = DataModelHelper.GetProperty<DataReference>(context,transferData, "TransferFile");
            if (transferXmlFile == null)
            {
                throw new UserReadableFailureException(Message.Format("Cannot refresh the Setup cell. Output has not been generated from the External Data system. Please try 'Update' on the External Data system."));
            }

            var location = DataModelHelper.GetProperty<string>(context, transferXmlFile, "Location");
       
            if (!File.Exists(location))
            {
                throw new UserReadableFailureException(Message.Format("Cannot refresh {0}. Output file : {1} of External Data system does not exist", FormatUtilities.FormatComponentDisplayName(container), location));
            }
            var locationName = Path.GetFileName(location);
            var targetLocation = dataTransferFilesDirectory;
            if (locationName != null)
            {
                targetLocation = Path.Combine(dataTransferFilesDirectory, locationName);
                // The copy and its registration happen only when the source is not already the
                // target path; otherwise transferXml keeps its null value.
                if (location != targetLocation)
                {
                    //copy xml to the destination directory, register it in SC and use it as the transferXml file
                    File.Copy(location, targetLocation, true);
                    var xmlFileType = GetFileTypeQuery.InvokeAndWait(context, "ExternalLoadOuputXmlFileType");
                    transferXml = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, targetLocation, null, xmlFileType);
                }
            }

            // listOfTargetLocationsForFiles is built to run parallel to fileRefsList, so the copy
            // loop below can pair each source with its target by index.
            var fileRefsList = DataModelHelper.GetProperty<System.Collections.Generic.List<DataReference>>(context, transferData, "InputFiles");
            var listOfTargetLocationsForFiles = new System.Collections.Generic.List<string>();

            //it is not possible to specify a name for the new entity, implement manual copying and registration of input files, instead of using UpstreamSourceContainer.CreateCopyCommand(), 
            if (NameConflict(fileRefsList))
            {
                // Pairs input file i with the i-th FileData element by position. For example,
                // sources a.axdt, b.axdt and a.axdt become extdata_0.axdt, extdata_1.axdt and
                // extdata_2.axdt, and each FileData Location in the copied XML is set to that
                // name.
                for (var i = 0; i < fileRefsList.Count; i++)
                {
                    var name = "extdata_" + i + ".axdt";
                    var state1 = Path.Combine(dataTransferFilesDirectory, name);
                    listOfTargetLocationsForFiles.Add(state1);
                    RenameAXDTFileInXMLFile(transferXml, name, i);
                }
            }
            else
            {
                // Without a clash, each copy keeps its source file name inside the transfer
                // directory.
                foreach (var fileRef in fileRefsList)
                {
                    var axdtLocation = DataModelHelper.GetProperty<string>(context, fileRef, "Location");
                    var axdtLocationName = Path.GetFileName(axdtLocation);
                    if (axdtLocationName != null)
                    {
                        var name = Path.Combine(dataTransferFilesDirectory, axdtLocationName);
                        listOfTargetLocationsForFiles.Add(name);
                    }
                }
            }
            int index = 0;
            foreach (var fileRef in fileRefsList)
            {
                var axdtLocation = DataModelHelper.GetProperty<string>(context, fileRef, "Location");

                try
                {
                    //copy external data axdt files to the new location and register them
                    
                    File.Copy(axdtLocation, listOfTargetLocationsForFiles[index], true);
                    // Each copy overwrites any existing file at the target and is registered as a
                    // file of type "AXDTFileType".
                    var axdtFileType = GetFileTypeQuery.InvokeAndWait(context, "AXDTFileType");
                    RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, listOfTargetLocationsForFiles[index], null, axdtFileType);
                }

                catch (System.Exception e)
                {
                    // A failure in either the copy or the registration is reported with the source
                    // path, the target path and the original message.
                    throw new UserReadableFailureException(Message.Format("Cannot refresh '{0}'. Copying of the input file '{1}' to '{2}' failed. Reason : {3}", FormatUtilities.FormatComponentDisplayName(container), axdtLocation, listOfTargetLocationsForFiles[index], e.Message));
                }

                index++;
            }
            return transferXml;
        }

        /// <summary>
        /// Returns true at the first duplicate file name and stops there. Only file names are
        /// compared, not folders: dir1/x.axdt and dir2/x.axdt clash. The comparison is
        /// case-sensitive, because List.Contains uses default string equality.
        /// </summary>
        static private bool NameConflict(System.Collections.Generic.IEnumerable<DataReference> fileRefsList)
        {
            var conflict = false;
            var state = new System.Collections.Generic.List<string>();
            foreach (var fileRef in fileRefsList)
            {
                var axdtLocation = DataModelHelper.GetProperty<string>(CurrentContext.AsWriteContext, fileRef, "Location");
                var axdtLocationName = Path.GetFileName(axdtLocation);
                if (!state.Contains(axdtLocationName))
                {
                    state.Add(axdtLocationName);
                }
                else
                {
                    conflict = true;
                    break;
                }
            }
            return conflict;
        }

        /// <summary>
        /// Loads the XML, sets the Location attribute of the index-th FileData element (in document
        /// order, at any depth) to the bare file name, and saves the file in place. Each call
        /// repeats the full load and save, so renaming n files reads and writes the XML n times.
        /// </summary>
        static private void RenameAXDTFileInXMLFile(DataReference xmlFileRef, string axdtname, int index)
        {
            var fileLocation = DataModelHelper.GetProperty<string>(CurrentContext.AsWriteContext, xmlFileRef, "Location");
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileLocation);
            var node = doc.GetElementsByTagName("FileData")[index];
            if (node.Attributes != null)
            {
                node.Attributes["Location"].Value = axdtname;
            }
            doc.Save(fileLocation);
        }
    }
}
