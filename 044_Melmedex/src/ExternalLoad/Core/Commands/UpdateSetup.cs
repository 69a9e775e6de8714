#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 618
namespace Melmedex.ExternalLoad.Core.Commands
{
    using System;
    using Melmedex.Core.DataSpecs;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.IO;
    using Melmedex.ExternalLoad.Core.DataModel;
    using Melmedex.ExternalLoad.Core.Commands.Standard;
    using Melmedex.Core.Commands;
    using Melmedex.ExternalLoad.Core;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ExternalLoad.Common;
    using Melmedex.Utilities;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.ExternalLoad.Common.DataModel;
    using Melmedex.ExternalLoad.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
    using Melmedex.Core.Locale;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.Core.DataModel;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic;
    using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;
    
    /// <summary>
    ///  This is the implementation of the UpdateSetup command.
    ///  
    /// </summary>
    [Command("UpdateSetup",
    Namespace = "ExternalLoad", Exposure = ExposureLevel.External)]
    public class UpdateSetup : CommandHelper
    {
		/// <summary>
		/// The container the command will operate on
		/// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
		/// <summary>
		/// Registered Repository files
		/// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh;
				[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<System.String> _argumentsList_;

        /// <summary>
        /// Internal use only
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            State state = Addin.GetCellState(context, Container);
            if (state.Equals(State.Failed))
            {
                return;
            }

            if (RepositoryFilesToRefresh != null)
            {
                RefreshSetup.InvokeAndWait(context, Container, null, RepositoryFilesToRefresh);
            }

            if (!TranslateTraceOutputFiles(context))
            {
                return;
            }
            WriteFormatOptions(context);
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalOutputsGenerated(Container);
            }
        }

        /// <summary>
        /// Internal use only
        /// </summary>
        /// <param name="context">The query context</param>
        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
            string type = context.Project.GetContainerType(Container);
            if (!type.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        internal static List<FormatType> TranslateType = new List<FormatType>
        {
            FormatType.Anf,
            FormatType.Brd,
            FormatType.Mcm,
            FormatType.Sip,
            FormatType.Tgz
        };


        /// <summary>
        /// Collect input files to be passed to the solver backend
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="loadData">External Load Data object</param>
        /// <param name="inputFiles">List of Input Files data reference to populate</param>
        /// <param name="fileTypesToCollect">FileType to collect input Files</param>
        /// <param name="onlyMaterialFieldData">Only the material Field data collected</param>
        private static List<DataReference> GetInputValues(IFullContext context, ExternalLoadData loadData, List<DataReference> inputFiles, List<FormatType> fileTypesToCollect, bool onlyMaterialFieldData)
        {
            foreach (DataReference dataRef in loadData.FilesData)
            {
                ExternalLoadFileData fileData = context.Project.Bind<ExternalLoadFileData>(dataRef);
                ExternalLoadFileDataProperty fileDataProperty = context.Project.Bind<ExternalLoadFileDataProperty>(fileData.FileDataProperty);
                if (!fileTypesToCollect.Contains(fileDataProperty.FormatType))
                {
                    continue;
                }
                if (TranslateType.Contains(fileDataProperty.FormatType))
                {
                    inputFiles.AddRange(RegisterInputFiles(context, fileData.Output));
                }
                else if (onlyMaterialFieldData)
                {
                    if (fileDataProperty.MaterialFieldData)
                    {
                        inputFiles.AddRange(RegisterInputFiles(context, dataRef));
                    }
                }
                else if (!fileDataProperty.MaterialFieldData)
                {
                    inputFiles.AddRange(RegisterInputFiles(context, dataRef));
                }
            }
            return inputFiles;
        }

        /// <summary>
        /// Register Files for transfer
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="fileData">File Data</param>
        /// <returns>The input Files list</returns>
        private static List<DataReference> RegisterInputFiles(IFullContext context, Melmedex.Core.DataModel.DataReference fileData)
        {
            List<DataReference> inputFiles = new List<DataReference>();

            //Pick and register main file
            DataReference fileReference = StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, fileData, "File");
            String fileLoc = StaticHelpers.DataModelHelper.GetProperty<String>(context, fileReference, "Location");

            if (!File.Exists(fileLoc)) 
            {
                throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("One or more imported files do not exist"));
            }

            DataReference filetypeData = GetFileTypeOfFileQuery.InvokeAndWait(context, fileLoc);
            DataReference regFile = RegisterFileCommand.InvokeAndWait(context, fileLoc, null, filetypeData);
            inputFiles.Add(regFile);

            //Pick and register supporting files                                                                  
            DataReference fileDataPropertyRef = StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, fileData, "FileDataProperty");

            //Pick and register supporting files                                                                  
            foreach (DataReference dataRef in CommonHelper.GetSupportingFiles(fileDataPropertyRef))
            {
                DataReference fileRef = StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, dataRef, "File");
                fileLoc = StaticHelpers.DataModelHelper.GetProperty<String>(context, fileRef, "Location");

                if (!File.Exists(fileLoc))
                {
                    throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("One or more imported files do not exist"));
                }

                filetypeData = GetFileTypeOfFileQuery.InvokeAndWait(context, fileLoc);
                regFile = RegisterFileCommand.InvokeAndWait(context, fileLoc, null, filetypeData);
                inputFiles.Add(regFile);
            }
            return inputFiles;
        }

        /// <summary>
        /// Counts the number of Dirty Files
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="filesData">IEnumerable of FileData <see cref="DataReference"/>.</param>
        /// <returns> dirty file count</returns>
        private static int GetDirtyFilesCount(IFullContext context, IEnumerable<Melmedex.Core.DataModel.DataReference> filesData)
        {
            int count = 0;
            foreach (Melmedex.Core.DataModel.DataReference dataRef in filesData)
            {
                ExternalLoadFileData fileData = context.Project.Bind<ExternalLoadFileData>(dataRef);
                ExternalLoadFileDataProperty fileDataProperty = context.Project.Bind<ExternalLoadFileDataProperty>(fileData.FileDataProperty);
                if (!TranslateType.Contains(fileDataProperty.FormatType))
                {
                   continue;
                }
                ExternalLoadFileDataOutput fileDataOutput = context.Project.Bind<ExternalLoadFileDataOutput>(fileData.Output);

                if (fileDataOutput.Dirty)
                {
                   count++;
                }
             }
            return count;
         }

        /// <summary>
        /// Clears the extraction path
        /// </summary>
        /// <param name="directoryPath">The output directory path</param>
        private static void ClearOutputDirectory(String directoryPath)
        {
            try
            {
                string[] files = Directory.GetFiles(directoryPath);
                foreach (string file in files)
                {
                    if (!file.EndsWith("bool", StringComparison.InvariantCultureIgnoreCase) &&
                        !file.EndsWith("info", StringComparison.InvariantCultureIgnoreCase))
                    {
                        File.SetAttributes(file, FileAttributes.Normal);
                        File.Delete(file);
                    }
                }
            }
            catch (Exception)
            {
                // Best effort cleanup...
            }
        }
        private Boolean TranslateTraceOutputFiles(IFullContext context)
        {
            DataReference setupData = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, Container);
            var loadData = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(context, setupData, "FilesData");

            Int32 pid = 0;
            Int32 matrixtotal = GetDirtyFilesCount(context, loadData);
            foreach (Melmedex.Core.DataModel.DataReference dataRef in loadData)
            {
                ExternalLoadFileData fileData = context.Project.Bind<ExternalLoadFileData>(dataRef);
                ExternalLoadFileDataProperty fileDataProperty = context.Project.Bind<ExternalLoadFileDataProperty>(fileData.FileDataProperty);
                if (!TranslateType.Contains(fileDataProperty.FormatType))
                {
                   continue;
                }
                ExternalLoadFileDataOutput fileDataOutput = context.Project.Bind<ExternalLoadFileDataOutput>(fileData.Output);
                ExternalLoadFileDataProperty fileDataPropertyRef = context.Project.Bind<ExternalLoadFileDataProperty>(fileDataOutput.FileDataProperty);
                ExternalLoadFileDataProperty.CopyFileDataProperties(fileDataProperty, fileDataPropertyRef);
                fileDataPropertyRef.FormatType = FormatType.Bool;

                if (fileDataOutput.Dirty)
                {
                    RemoveSupportingFiles.InvokeAndWait(context, fileDataPropertyRef.GetDataReference());
                    String outputDirectory = FileCommandHelper.GetOutputDirectory(context, fileDataOutput);
                    String fileLoc = StaticHelpers.DataModelHelper.GetProperty<String>(context, fileData.File, "Location");
                    if (!File.Exists(fileLoc))
                    {
                        throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("One or more imported files do not exist"));
                    }
                    string filename = Path.GetFileNameWithoutExtension(fileLoc);

                    if (context.ProgressMonitor.ProgressStatus.Equals(ProgressStatus.NotStarted))
                    {
                        context.ProgressMonitor.BeginTask("ECADFilesTranslationProgress", 100 * matrixtotal, null);
                    }
                    var eCADFileConverter  = new ECADFileConverter(fileLoc,outputDirectory);
                    eCADFileConverter.FileIdentifier = fileDataPropertyRef.FileIdentifier;
                    eCADFileConverter.Progress = context.ProgressMonitor.CreateSubProgressMonitor(100d);
                    eCADFileConverter.Progress.IsLongRunningInterrupt = true;
                    ProgressCancelInterruptHandler progressHandler = new ProgressCancelInterruptHandler(eCADFileConverter);
                    bool cancelledOrInterrupted;
                    try
                    {
                        using (eCADFileConverter.Progress)
                        {
                            eCADFileConverter.Progress.BeginTask("ECADFilesTranslationProgress:" + ++pid, 100, null);
                            eCADFileConverter.Progress.UpdateTask(0, null);
                            try
                            {
                                eCADFileConverter.ConvertECADToBOOLFormat(fileDataProperty.FormatType, fileDataProperty.Sliver);
                            }
                            catch
                            {
                                if (progressHandler.IsCancelled)
                                {
                                    return false;
                                }
                                throw;
                            }
                            finally
                            {
                                cancelledOrInterrupted = progressHandler.IsCancelledOrInterrupted;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string message = string.Empty;
                        for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                        {
                            if (!string.IsNullOrEmpty(inner.Message))
                            {
                                message += Melmedex.Core.Locale.Message.Format("\n{0}", inner.Message);
                            }
                        }
                        message += Melmedex.Core.Locale.Message.Format("\n{0}", ex.Message);
                        throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("\nAn error occured while processing file {0}{1}", fileLoc,message), ex);
                    }

                    String boolFile = Path.Combine(outputDirectory, filename + ".bool");
                    String infoFile = Path.Combine(outputDirectory, filename + ".info");

                    DataReference boolFileType = GetFileTypeQuery.InvokeAndWait(context, "BOOLFileType");
                    DataReference outfileReference = RegisterFileCommand.InvokeAndWait(context, boolFile, null, boolFileType);
                    AssociateFileWithContainerCommand.InvokeAndWait(context, outfileReference, Container);

                    DataReference infoFileType = GetFileTypeQuery.InvokeAndWait(context, "InfoFileType");
                    DataReference outInfoFileReference = RegisterFileCommand.InvokeAndWait(context, infoFile, null, infoFileType);
                    AssociateFileWithContainerCommand.InvokeAndWait(context, outInfoFileReference, Container);

                    fileDataOutput.File = outfileReference;
                    DataReference infoRef = FileCommandHelper.CreateSupportFileData(context, Container, outInfoFileReference, Guid.NewGuid().ToString());
                    fileDataPropertyRef.SupportingFiles.Add(infoRef);
                    fileDataOutput.Dirty = false;
                    ClearOutputDirectory(outputDirectory);
                    if (cancelledOrInterrupted)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Write Format option to file in XML file format
        /// </summary>
        /// <param name="context">The query context</param>
        private void WriteFormatOptions(IFullContext context)
        {
            CommonHelper.ClearGeneratedOutput(context, Container);
            
            string xmlDefinitionFile = Addin.GetExternalLoadDataFile(context, Container, "external_load_data.xml");
            string xmlTraceDefinitionFile = Addin.GetExternalLoadDataFile(context, Container, "external_load_trace_data.xml");
            string xmlMaterialFieldDefinitionFile = Addin.GetExternalLoadDataFile(context, Container, "external_load_material_field_data.xml");
          
            XmlDocument xmDoc = CreateDocumentBasedOnFiletype(context, OutputFormatTypeLists.StandardExternalFileDataTypes, false);
            xmDoc.Save(xmlDefinitionFile);

            XmlDocument xmMaterialFieldDoc = CreateDocumentBasedOnFiletype(context, OutputFormatTypeLists.MaterialFieldDataTypes, true);
            xmMaterialFieldDoc.Save(xmlMaterialFieldDefinitionFile);


            XmlDocument xmTraceDoc = CreateDocumentBasedOnFiletype(context, OutputFormatTypeLists.TraceFileDataTypes, false);
            xmTraceDoc.Save(xmlTraceDefinitionFile);
            UpdateExternalLoadOutput(context, xmlDefinitionFile);
            UpdateExternalLoadTraceOutput(context, xmlTraceDefinitionFile);
            UpdateExternalLoadMaterialFieldDataOutput(context, xmlMaterialFieldDefinitionFile);
            UpdateExternalDataCdbOutput(context,xmlDefinitionFile);
        }

        private XmlDocument CreateDocumentBasedOnFiletype(IFullContext context, List<FormatType> formatTypes, bool materialFieldData)
        {
            XmlDocument xmDoc = new XmlDocument();
            XmlProcessingInstruction xmlPi = xmDoc.CreateProcessingInstruction("xml", "version=\"1.0\"");
            xmDoc.AppendChild(xmlPi);
            
            DataReference setupData = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, Container);
            ExternalLoadData loadData = context.Project.Bind<ExternalLoadData>(setupData);
            if(loadData != null)
            {
                XmlElement docElement = xmDoc.CreateElement("ExternalLoadData");
                xmDoc.AppendChild(docElement);
                WriteDataArgs writeDataArgs = new WriteDataArgs(docElement, context, formatTypes, materialFieldData);
                ((IWrite)loadData).WriteData(writeDataArgs);
            }
            return xmDoc;
        }

        private void UpdateExternalLoadOutput(IFullContext context, String outputFileName)
        {
            DataReference dataReference = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalDataOutput", context, Container);
            if (dataReference == null)
            {
                using (context.ContainerWriteLock(Container))
                {
                    var container = (DataObjectContainer)context.Project.GetContainerObject(Container, ExternalLoadConstants.MagicKey);
                    var output = new ExternalDataOutput("ExternalDataOutput", container);
                    dataReference = output.GetDataReference();
                }
            }
            DataReference filetypeData = Addin.GetOutputFileTypeReference(context);
            DataReference dataRef = RegisterFileCommand.InvokeAndWait(context, outputFileName, null, filetypeData);
            StaticHelpers.DataModelHelper.SetProperty<Melmedex.Core.DataModel.DataReference>(context, dataReference, "TransferFile", dataRef);
            AssociateFileWithContainerCommand.InvokeAndWait(context, dataRef, Container);

            List<DataReference> inputFiles = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(context, dataReference, "InputFiles");

            //Collecting Input Files registered in UI
            DataReference setupData = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, Container);
            ExternalLoadData loadData = context.Project.Bind<ExternalLoadData>(setupData);
            inputFiles = GetInputValues(context, loadData, inputFiles, OutputFormatTypeLists.StandardExternalFileDataTypes, false);

            StaticHelpers.DataModelHelper.SetProperty(context, dataReference, "InputFiles", inputFiles);

            //Set TransferDataObject
            DataReference externalLoadSetup = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalDataSetup", context, Container);
            StaticHelpers.DataModelHelper.SetProperty<DataReference>(context, externalLoadSetup, "TransferDataObject", dataReference);
        }

        private void UpdateExternalLoadMaterialFieldDataOutput(IFullContext context, String outputFileName)
        {
            DataReference dataReference = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalDataMaterialFieldDataOutput", context, Container);
            if (dataReference == null)
            {
                using (context.ContainerWriteLock(Container))
                {
                    var container = (DataObjectContainer)context.Project.GetContainerObject(Container, ExternalLoadConstants.MagicKey);
                    var output = new ExternalDataMaterialFieldDataOutput("ExternalDataMaterialFieldDataOutput", container);
                    dataReference = output.GetDataReference();
                }
            }
            DataReference filetypeData = Addin.GetOutputFileTypeReference(context);
            DataReference dataRef = RegisterFileCommand.InvokeAndWait(context, outputFileName, null, filetypeData);
            StaticHelpers.DataModelHelper.SetProperty<Melmedex.Core.DataModel.DataReference>(context, dataReference, "TransferFile", dataRef);
            AssociateFileWithContainerCommand.InvokeAndWait(context, dataRef, Container);

            List<DataReference> inputFiles = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(context, dataReference, "InputFiles");

            //Collecting Input Files registered in UI
            DataReference setupData = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, Container);
            ExternalLoadData loadData = context.Project.Bind<ExternalLoadData>(setupData);
            inputFiles = GetInputValues(context, loadData, inputFiles, OutputFormatTypeLists.MaterialFieldDataTypes, true);

            StaticHelpers.DataModelHelper.SetProperty(context, dataReference, "InputFiles", inputFiles);

            //Set TransferDataObject
            DataReference externalLoadSetup = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalMaterialFieldDataSetup", context, Container);
            StaticHelpers.DataModelHelper.SetProperty<DataReference>(context, externalLoadSetup, "TransferDataObject", dataReference);
        }

        private void UpdateExternalLoadTraceOutput(IFullContext context, String outputFileName)
        {
            DataReference dataReference = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalDataTraceOutput", context, Container);
            if (dataReference == null)
            {
                using (context.ContainerWriteLock(Container))
                {
                    var container = (DataObjectContainer)context.Project.GetContainerObject(Container, ExternalLoadConstants.MagicKey);
                    var output = new ExternalDataTraceOutput("ExternalDataTraceOutput", container);
                    dataReference = output.GetDataReference();
                }
            }
            DataReference filetypeData = Addin.GetOutputFileTypeReference(context);
            DataReference dataRef = RegisterFileCommand.InvokeAndWait(context, outputFileName, null, filetypeData);
            StaticHelpers.DataModelHelper.SetProperty<Melmedex.Core.DataModel.DataReference>(context, dataReference, "TransferFile", dataRef);
            AssociateFileWithContainerCommand.InvokeAndWait(context, dataRef, Container);

            List<DataReference> inputFiles = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(context, dataReference, "InputFiles");

            //Collecting Input Files registered in UI
            DataReference setupData = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, Container);
            ExternalLoadData loadData = context.Project.Bind<ExternalLoadData>(setupData);
            inputFiles = GetInputValues(context, loadData, inputFiles, OutputFormatTypeLists.TraceFileDataTypes, false);

            StaticHelpers.DataModelHelper.SetProperty(context, dataReference, "InputFiles", inputFiles);

            //Set TransferDataObject
            DataReference externalLoadSetup = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalTraceDataSetup", context, Container);
            StaticHelpers.DataModelHelper.SetProperty<DataReference>(context, externalLoadSetup, "TransferDataObject", dataReference);
        }
        
        private void UpdateExternalDataCdbOutput(IFullContext context, string outputFileName)
        {
            DataReference dataReference = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalDataCdbOutput", context, Container);
            if (dataReference == null)
            {
                using (context.ContainerWriteLock(Container))
                {
                    DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(Container, ExternalLoadConstants.MagicKey);
                    ExternalDataCdbOutput externalDataOutput = new ExternalDataCdbOutput("ExternalDataCdbOutput", container);
                    dataReference = externalDataOutput.GetDataReference();
                }
            }
            DataReference filetypeData = Addin.GetOutputFileTypeReference(context);
            DataReference dataRef = RegisterFileCommand.InvokeAndWait(context, outputFileName, null, filetypeData);
            AssociateFileWithContainerCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, dataRef, Container);
            StaticHelpers.DataModelHelper.SetProperty<Melmedex.Core.DataModel.DataReference>(context, dataReference, "TransferFile", dataRef);
            List<DataReference> inputFiles = StaticHelpers.DataModelHelper.GetProperty<List<DataReference>>(context, dataReference, "InputFiles");

            //Collecting Input Files registered in UI
            DataReference setupData = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, Container);
            ExternalLoadData loadData = context.Project.Bind<ExternalLoadData>(setupData);
            foreach (DataReference dataRef2 in loadData.FilesData)
            {
                ExternalLoadFileData fileData = context.Project.Bind<ExternalLoadFileData>(dataRef2);
                string filename = StaticHelpers.DataModelHelper.GetProperty<String>(context, fileData.File, "Location");
                if (!File.Exists(filename))
                {
                    throw new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("One or more imported files do not exist"));
                }
       
                DataReference fileType = GetFileTypeOfFileQuery.InvokeAndWait(context, filename);
                DataReference dataRef1 = RegisterFileCommand.InvokeAndWait(context, filename, null, fileType);
                AssociateFileWithContainerCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, dataRef1, Container);
                inputFiles.Add(dataRef1);
            }
            
               
            StaticHelpers.DataModelHelper.SetProperty(context, dataReference, "InputFiles", inputFiles);

            {
                //Set TransferDataObject
                DataReference cdbProvider = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalDataCdbOutputProvider", context, Container);
                StaticHelpers.DataModelHelper.SetProperty<DataReference>(context, cdbProvider, "TransferDataObject", dataReference);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateSetup Create()
        {
            return new UpdateSetup();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateSetup Create(DataContainerReference Container)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateSetup Create(DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            UpdateSetup command = new UpdateSetup();
            command.SetContainer(Container);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateSetup SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateSetup SetRepositoryFilesToRefresh(System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> new_RepositoryFilesToRefresh)
        {
            RepositoryFilesToRefresh = new_RepositoryFilesToRefresh;
            _arguments_.Add("RepositoryFilesToRefresh");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<System.String> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<System.String>(value);
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n This is the implementation of the UpdateSetup command.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "The container the command will operate on";
            }
            if (paramName == "RepositoryFilesToRefresh")
            {
                return "Registered Repository files";
            }
            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<System.String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<System.String>();
                }
                return _argumentsList_;
            }
        }
	}
}
