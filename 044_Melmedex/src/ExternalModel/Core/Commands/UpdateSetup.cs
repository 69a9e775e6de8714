/*
 * Brings an external model setup container up to date. ExecuteCommand does nothing if the cell is
 * already up to date. Otherwise it can refresh the given repository files, then turns dirty
 * imported files with a known parser into .fecdb outputs. It then writes the model data to an XML
 * transfer file and records that file and every input file on the container's output data object.
 * Last, it signals that outputs were generated. The order matters: output generation sets each
 * output's File, and the transfer step reads it to build the input file list.
 */
namespace Melmedex.ExternalModel.Core.Commands
{
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalModel.Core;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

using System.Xml;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.ExternalModel.Core.DataModel.DataObjects;
using Melmedex.ExternalModel.Core.Queries;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.ExternalLoad.Core;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.ProjectSchematic;

/// <summary>
/// This is the implementation of the UpdateSetup command.
/// </summary>
[Command("UpdateSetup", Namespace = "ExternalModel", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
public class UpdateSetup : CommandHelper
{
    /// <summary>
    /// The container the command will operate on
    /// </summary>
    [Parameter]
    public DataContainerReference Container;

    /// <summary>
    /// Registered Repository files
    /// </summary>
    [Parameter(IsOptional = true, Default=null)]
    public ReadOnlyCollection<DataReference> RepositoryFilesToRefresh;

    /// <summary>
    /// Runs refresh, output generation, XML transfer writing and the outputs-generated signal in
    /// that order, each finishing before the next starts.
    /// </summary>
    public override void ExecuteCommand(IFullContext context)
    {
        // An up-to-date cell skips all work, so no files are regenerated or re-registered.
        if (Addin.GetCellState(context, Container) == State.UpToDate)
        {
            return;
        }

        // refresh the outputs (this will refresh all)
        if (RepositoryFilesToRefresh != null)
        {
            // Runs only when the caller supplied repository files, and waits for the refresh to
            // finish so output generation reads the refreshed data model.
            RefreshSetup.InvokeAndWait(context, Container, null, RepositoryFilesToRefresh);
        }

        // Must come before WriteFormatOptions, because GenerateExternalModelOutput adds each
        // output.File set here to the input list.
        GenerateOutputFiles(context);

        // Write the format option before invoking the execute command
        WriteFormatOptions(context);


        // The write lock is held only around the signal, after all files are written and
        // registered.
        using (context.ContainerWriteLock(Container))
        {
            context.Project.SignalOutputsGenerated(Container);
        }
    }

    /// <summary>
    /// Validate arguments.
    /// </summary>
    /// <param name="context"></param>
    public override void ValidateArguments(IFullContext context)
    {
        if (Container == null)
        {
            throw new ArgumentException("Container cannot be null.");
        }

        // The returned type is compared by exact, case-sensitive string equality against the
        // expected add-in setup type.
        string type = context.Project.GetContainerType(Container);
        if (!type.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
        {
            throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }
    }

    /// <summary>
    /// Counts files whose application source has a registered parser node and whose output is
    /// marked Dirty. For example, with three files where two have parser nodes and one of those is
    /// dirty, the result is 1.
    /// </summary>
    private static int GetDirtyFilesCount(IFullContext context, IEnumerable<DataReference> filesData)
    {
        int dirtyFilesCount = 0;
        foreach (DataReference fileDataRef in filesData)
        {
            ExternalModelFileData fileData = context.Project.Bind<ExternalModelFileData>(fileDataRef);
            ExternalModelFileDataProperty inputProperty = context.Project.Bind<ExternalModelFileDataProperty>(fileData.FileDataProperty);
            // A dirty file whose source has no parser node is not counted.
            if (FEParserHelper.ParserNodes.ContainsKey(inputProperty.ApplicationSource))
            {
                ExternalModelFileDataOutput output = context.Project.Bind<ExternalModelFileDataOutput>(fileData.Output);
                if (output.Dirty)
                {
                    dirtyFilesCount++;
                }
            }
        }
        return dirtyFilesCount;
    }


    /// <summary>
    /// Generate outputs (Ex - FECDB)
    /// </summary>
    /// <param name="context"></param>
    private void GenerateOutputFiles(IFullContext context)
    {
        // On Unix no .fecdb files are generated or registered, but ExecuteCommand still writes the
        // XML transfer file and signals outputs.
        if (Environment.OSVersion.Platform == PlatformID.Unix)
        {
            return;
        }

        DataReference modelDR = Melmedex.ExternalLoad.Core.Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelData",
        context, Container);
        List<DataReference> filesData = DataModelHelper.GetProperty<List<DataReference>>(context, modelDR, "FilesData");

        foreach (DataReference filesDataRef in filesData)
        {
            ExternalModelFileData fileData = context.Project.Bind<ExternalModelFileData>(filesDataRef);
            ExternalModelFileDataProperty inputProperty = context.Project.Bind<ExternalModelFileDataProperty>(fileData.FileDataProperty);

            FEParserNode feParserNode;
            try
            {
                // An unknown application source makes the dictionary indexer throw; the catch
                // turns that into skipping the file, as does a parser node with Parse set to
                // false.
                feParserNode = FEParserHelper.ParserNodes[inputProperty.ApplicationSource];
                if (!feParserNode.Parse)
                {
                    continue;
                }
            }
            catch (Exception)
            {

                continue;
            }

            ExternalModelFileDataOutput output = context.Project.Bind<ExternalModelFileDataOutput>(fileData.Output);
            ExternalModelFileDataProperty outputProperty = context.Project.Bind<ExternalModelFileDataProperty>(output.FileDataProperty);
            // Input properties are copied to the output before the Dirty check, so even clean
            // outputs get the current properties.
            ExternalModelFileDataProperty.CopyFileDataProperties(inputProperty, outputProperty);

            // A clean output keeps its previously registered file and is not regenerated.
            if(!output.Dirty)
            {
                continue;
            }

            string directory = ExternalModelFileCommandHelper.GetOutputDirectory(context, output);
            string importedFileFullPath = DataModelHelper.GetProperty<string>(context, fileData.File, "Location");
            // A missing source file aborts the whole command with a user-readable error. Outputs
            // already produced for earlier files in this loop stay registered, with Dirty cleared.
            if (!File.Exists(importedFileFullPath))
            {
                throw new UserReadableFailureException(Message.Format("One or more imported files do not exist"));
            }
            string importedFileNameWithoutExtension = Path.GetFileNameWithoutExtension(importedFileFullPath);
            string importedFileFullPath2 = DataModelHelper.GetProperty<string>(context, fileData.File, "Location");
            // For example, an imported file at C:\models\part.step with output directory D:\out
            // gives D:\out\part.fecdb.
            string outputFileName = Path.Combine(directory, importedFileNameWithoutExtension + ".fecdb");

            // If an output file already exists, we should unregister and delete all geometry files from the output directory
            if (output.File != null)
            {
                // The old output is unregistered before the directory is emptied, so the project
                // does not keep a reference to a deleted file.
                UnregisterFileCommand.InvokeAndWait(output.File, false, true);
                ClearOutputDirectory(directory);
            }

            // Writes the new .fecdb into the directory that was just cleared, using the parser
            // node chosen for this file's application source.
            FEParserHelper.GenerateOutputFile(feParserNode, importedFileFullPath2, outputFileName);

            DataReference dataFileTypeReference = GetFileTypeQuery.InvokeAndWait(context, "FECDBType");
            // The new file is registered under the FECDBType file type and then tied to this
            // container.
            DataReference registeredFile = RegisterFileCommand.InvokeAndWait(context, outputFileName, null, dataFileTypeReference);
            
            //set the context to which the passed in file Data reference
            AssociateFileWithContainerCommand.InvokeAndWait(context, registeredFile, this.Container);

            //Update the Data Model with the the File Data from the registered File
            output.File = registeredFile;
            // Clearing Dirty makes later runs skip this file until something marks it dirty again.
            output.Dirty = false;
        }
    }

    /// <summary>
    /// Removes only the top-level files of the directory. Attributes are reset to Normal first so
    /// read-only files can be deleted. The first exception stops the loop, leaving the remaining
    /// files in place.
    /// </summary>
    private static void ClearOutputDirectory(string directoryPath)
    {
        try
        {
            string[] fileList = Directory.GetFiles(directoryPath);
            foreach (string file in fileList)
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
        }
        catch (Exception)
        {
            // The file could have been removed when it is loading for generating outputs,
            // just skip this, if the file is not removed, it will be overwritten by the following code
        }
    }

    /// <summary>
    /// Write the format option file
    /// </summary>
    /// <param name="context"></param>
    private void WriteFormatOptions(IFullContext context)
    {
        //clear the generated output 
        CommonHelper.ClearGeneratedOutput(context, Container);

        //create filename
        string outputFileName;
        // The XML file path is resolved through the add-in for this container.
        outputFileName = Addin.GetExternalLoadDataFile(context, Container, "external_model_data.xml");
        XmlDocument file = new XmlDocument();
        // The document starts with an XML version declaration written as a processing instruction.
        XmlProcessingInstruction edfpiDocType = file.CreateProcessingInstruction("xml", "version=\"1.0\"");
        file.AppendChild(edfpiDocType);

        DataReference modelDR = Melmedex.ExternalLoad.Core.Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelData",
        context, Container);

        //create an external model data to bind to the external model data in the container
        ExternalModelData externalModelData = context.Project.Bind<ExternalModelData>(modelDR);

        //write the data
        if (externalModelData != null)
        {
            // The ExternalModelData root element is created only when the binding returns an
            // object; otherwise the saved file holds just the declaration.
            XmlElement xml_ExternalModelData = file.CreateElement("ExternalModelData");
            file.AppendChild(xml_ExternalModelData);
            WriteDataArgs writeDataArgs = new WriteDataArgs(xml_ExternalModelData, context, null, false);
            IWrite externalModelDataAsWrite = externalModelData;
            // The data object serializes itself under the root element through its IWrite
            // implementation.
            externalModelDataAsWrite.WriteData(writeDataArgs);
        }

        // Saving replaces any existing file at this path.
        file.Save(outputFileName);

        //save the external output
        GenerateExternalModelOutput(context, outputFileName);
    }

    /// <summary>
    /// Registers the saved XML as the output's TransferFile. It then fills the output's InputFiles
    /// list and hands the output data object to the output provider.
    /// </summary>
    private void GenerateExternalModelOutput(IFullContext context, string outputFileName)
    {
        DataReference outDataRef = ExternalModelHelper.GetExternalModelOutput(context, Container);

        DataReference v17InputTXTDataFileTypeReference = ExternalLoad.Core.Addin.GetOutputFileTypeReference(context);
        DataReference registeredFile = RegisterFileCommand.InvokeAndWait(context, outputFileName, null, v17InputTXTDataFileTypeReference);
        AssociateFileWithContainerCommand.InvokeAndWait(context, registeredFile, Container);

        DataModelHelper.SetProperty(context, outDataRef, "TransferFile", registeredFile);

        // input files' list
        List<DataReference> inputFiles = new List<DataReference>();

        DataReference modelDR = Melmedex.ExternalLoad.Core.Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelData",
        context, Container);
        ExternalModelData externalModelData = context.Project.Bind<ExternalModelData>(modelDR);

        // The list follows model order. For each file it holds the imported file, then its .fecdb
        // output if one exists, then its supporting files. Two files, each with an output and one
        // supporting file, give six entries.
        foreach (var fileDataRef in externalModelData.FilesData)
        {
            var fileData = context.Project.Bind<ExternalModelFileData>(fileDataRef);

            // 1. Input model file;
            AddInputFile(context, fileData.File, inputFiles);

            ExternalModelFileDataProperty inputProperty = context.Project.Bind<ExternalModelFileDataProperty>(fileData.FileDataProperty);
            //3. Output FECDB
            ExternalModelFileDataOutput output = context.Project.Bind<ExternalModelFileDataOutput>(fileData.Output);
            // output.File is null when no .fecdb was ever produced, for example when there is no
            // parser node or the run is on Unix.
            if (output.File != null)
            {
                AddInputFile(context, output.File, inputFiles);
            }


            // All supporting files
            foreach (DataReference supportingFileRef in inputProperty.SupportingFiles)
            {
                ExternalModelSupportingFileData supportingFile = context.Project.Bind<ExternalModelSupportingFileData>(supportingFileRef);
                // Supporting files are checked and registered just like the main imported file, so
                // a missing one also aborts the command.
                AddInputFile(context, supportingFile.File, inputFiles);
            }
        }
        // InputFiles is replaced as a whole with the list built in this run.
        DataModelHelper.SetProperty(context, outDataRef, "InputFiles", inputFiles);

        // Push the reference to the provider
        {
            DataReference providerDataRef = ExternalLoad.Core.Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelOutputProvider", context, Container);
            // The provider receives the output reference only after TransferFile and InputFiles
            // are set on it.
            DataModelHelper.SetProperty(context, providerDataRef, "TransferDataObject", outDataRef);
        }
    }

    /// <summary>
    /// Reads the file's Location and fails with a user-readable error if the file is missing. It
    /// then detects the file type from the path, registers the file with that type, and appends the
    /// registration's reference to inputFiles.
    /// </summary>
    public void AddInputFile(IFullContext context, DataReference inputFile, List<DataReference> inputFiles)
    {
        string importedFileFullPath = DataModelHelper.GetProperty<string>(context, inputFile, "Location");
        if (!File.Exists(importedFileFullPath))
        {
            throw new UserReadableFailureException(Message.Format("One or more imported files do not exist"));
        }
        DataReference fileTypeReference = GetFileTypeOfFileQuery.InvokeAndWait(context, importedFileFullPath);
        DataReference registeredFileInput = RegisterFileCommand.InvokeAndWait(context, importedFileFullPath, null, fileTypeReference);

        inputFiles.Add(registeredFileInput);
    }
}
}
