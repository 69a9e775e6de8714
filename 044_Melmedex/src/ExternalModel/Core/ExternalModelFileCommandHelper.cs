/*
 * Static helpers that keep external model file entries, their supporting files and their output
 * files in step with a project container's data model. A new entry is built in three steps:
 * InsertExternalModelFile first creates the file data object with its property and output objects,
 * then registers the source file and associates it with the container, and finally appends the
 * entry to the root's FilesData list and gives it an identifier. Supporting files follow the same
 * pattern: register, associate, then create a supporting-file data object that carries an
 * identifier. The same pattern, run in reverse, replaces or moves files: the old file is
 * disassociated and unregistered, the new file is registered, and the new reference is stored
 * before it is associated with a container. Some helpers read and write through CurrentContext
 * instead of a passed context, so they rely on the ambient command or query context being
 * available.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;

using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Core;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.ExternalLoad.Core.Commands;

using Melmedex.ExternalModel.Core;
using Melmedex.ExternalModel.Core.Commands;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.ExternalModel.Core.DataModel.DataObjects;

using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;

using Melmedex.Utilities;

#endregion // Using Directives

namespace Melmedex.ExternalModel.Core
{
    public static class ExternalModelFileCommandHelper
    {
        /// <summary>
        /// Check against the repository files which ones are being used in the cmdb (containers only affected by cmdb, not folders
        /// Also checks for support files
        /// </summary>
        /// <param name="repoFiles">Input DataReferences list of files being changed</param>
        /// <param name="existingList">List of ExternalModelFile objects to look in</param>
        /// <returns></returns>
        public static bool HasRepositoryFilesChanged(ReadOnlyCollection<DataReference> repoFiles, List<DataReference> existingList)
        {
            bool changed = false;
            // If either list is null or empty, the method returns false and marks no output dirty.
            if (repoFiles != null && repoFiles.Count > 0 && existingList != null && existingList.Count > 0)
            {
                DataReference fileDataloc = null;
                foreach (var extModelFile in existingList)
                {
                    // Lookups use the ambient query context because the method takes no context
                    // parameter; Contains relies on DataReference equality.
                    fileDataloc = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, extModelFile, "File");
                    bool entryChanged = repoFiles.Contains(fileDataloc);

                    if (!entryChanged)
                    {
                        // Supporting files are only checked when the main file is not in the
                        // changed set, and the inner loop stops at the first match.
                        DataReference extFileData = CommonHelper.GetFileDataProperty(extModelFile);
                        List<DataReference> suppDataFiles = CommonHelper.GetSupportingFiles(extFileData);
                        if (suppDataFiles != null && suppDataFiles.Count > 0)
                        {
                            foreach (DataReference supportFile in suppDataFiles)
                            {
                                fileDataloc = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, supportFile, "File");
                                if (repoFiles.Contains(fileDataloc))
                                {
                                    entryChanged = true;
                                    break;
                                }
                            }
                        }
                    }

                    // A change to a main file or to one of its supporting files marks that entry's
                    // output dirty; every entry is visited.
                    if (entryChanged)
                    {
                        DataReference output = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, extModelFile, "Output");
                        // An entry with no Output object still counts as changed, but it has no
                        // Dirty flag to set.
                        if (output != null)
                        {
                            DataModelHelper.SetProperty<bool>(CurrentContext.AsWriteContext, output, "Dirty", true);
                        }
                        changed = true;
                    }
                }
            }

            // Example: repoFiles holds A; entry E1 points at A and entry E2 points at B with a
            // supporting file C. E1's output is marked dirty, E2 is left alone, and the method
            // returns true.
            return changed;
        }

        /// <summary>
        /// Builds a supporting-file data object in the given container whose FileType is always
        /// Info, and returns its reference.
        /// </summary>
        public static DataReference CreateSupportFileData(IFullContext context, DataContainerReference container, DataReference supportFile, string identifier)
        {
            DataObjectContainer fileContainer = context.Project.GetContainerObject(container, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            ExternalModelSupportingFileData fileData = null;
            // Construction and every property assignment happen while the container's write lock
            // is held; the reference is taken only after the lock is released.
            using (context.ContainerWriteLock(container))
            {
                string name = "ExternalModelSupportingFileData";
                fileData = new ExternalModelSupportingFileData(name, fileContainer);
                fileData.File = supportFile;
                fileData.FileIdentifier = identifier;
                fileData.FileType = SupportFileFormatType.Info;
            }
            return fileData.GetDataReference();
        }

        /// <summary>
        /// Registers a supporting file from either a repository reference or a local path,
        /// whichever is given. The repository reference wins when both are set; the file is then
        /// associated with the container.
        /// </summary>
        public static DataReference RegisterSupportFile(IFullContext context, DataContainerReference container, DataReference repoFile, string localFilePath)
        {
            // The file type is resolved from a path: the repository file's LocalLocation, or the
            // local path when no repository reference exists.
            string location = repoFile == null ? localFilePath : DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, repoFile, "LocalLocation");
            DataReference type = ExternalDataHelper.GetInputFileTypeReference(context, location);
            DataReference file = null;

            if (repoFile != null)
            {
                // Repository registrations pass a null path, and local registrations pass a null
                // repository reference.
                file = RegisterFileCommand.InvokeAndWait(context, null, repoFile, type);
            }
            else
            {
                file = RegisterFileCommand.InvokeAndWait(context, localFilePath, null, type);
            }

            // Association happens only after registration, so the container never holds a
            // reference that has not been registered.
            AssociateFileWithContainerCommand.InvokeAndWait(context, file, container);
            return file;
        }

        /// <summary>
        /// Inserts a supporting file taken from the repository.
        /// </summary>
        public static DataReference InsertSupportFile(IFullContext context, DataContainerReference container, DataReference repoFile)
        {
            return InsertSupportFile(context, container, repoFile, null);
        }

        /// <summary>
        /// Inserts a supporting file taken from a local path.
        /// </summary>
        public static DataReference InsertSupportFile(IFullContext context, DataContainerReference container, string localFilePath)
        {
            return InsertSupportFile(context, container, null, localFilePath);
        }

        /// <summary>
        /// Returns the FileIdentifier of the last entry in SupportingFiles, or an empty string when
        /// the list is empty. Example: identifiers "a" then "b" yield "b".
        /// </summary>
        public static string GetSupportFileGeneratedIdentifier(IQueryContext context, DataReference fileDataProperty)
        {
            string identifier = string.Empty;
            List<DataReference> supportFiles = DataModelHelper.GetProperty<List<DataReference>>(context, fileDataProperty, "SupportingFiles");
            foreach (DataReference supportFile in supportFiles)
            {
                identifier = DataModelHelper.GetProperty<string>(context, supportFile, "FileIdentifier");
            }
            return identifier;
        }

        /// <summary>
        /// Replaces a supporting file in place. The old entry with that identifier is removed
        /// first, then a new file is registered and wrapped in a new data object that reuses the
        /// same identifier.
        /// </summary>
        private static DataReference ModifySupportFile(IFullContext context, DataReference fileDataProperty, DataContainerReference container, DataReference repofile, string localFilePath, string fileIdentifier)
        {
            // This will remove the set file DR object from the existing container. Removing it off the FileDataProperty
            Melmedex.ExternalModel.Core.Commands.RemoveSupportingFile.InvokeAndWait(context, fileDataProperty, fileIdentifier);

            // The new file is registered and associated with the container before its data object
            // exists.
            DataReference supportFile = RegisterSupportFile(context, container, repofile, localFilePath);

            // Passing the old identifier on keeps lookups by identifier pointing at the
            // replacement.
            DataReference newSupportFileData = CreateSupportFileData(context, container, supportFile, fileIdentifier);

            return newSupportFileData;
        }

        /// <summary>
        /// Replaces a supporting file with a repository file.
        /// </summary>
        public static DataReference ModifySupportFile(IFullContext context, DataReference fileDataProperty, DataContainerReference container, DataReference repoFile, string fileIdentifier)
        {
            return ModifySupportFile(context, fileDataProperty, container, repoFile, null, fileIdentifier);
        }

        /// <summary>
        /// Replaces a supporting file with a local file.
        /// </summary>
        public static DataReference ModifySupportFile(IFullContext context, DataReference fileDataProperty, DataContainerReference container, string localFilePath, string fileIdentifier)
        {
            return ModifySupportFile(context, fileDataProperty, container, null, localFilePath, fileIdentifier);
        }

        /// <summary>
        /// Computes the new supporting file's identifier from the container's ExternalModelData
        /// FilesData list before any registration takes place.
        /// </summary>
        private static DataReference InsertSupportFile(IFullContext context, DataContainerReference container, DataReference repoFile, string localFilePath)
        {
            DataReference externalLoadData = Addin.GetExternalLoadDataReferenceFromContainerByType(
                "ExternalModelData",
                context,
                container);

            List<DataReference> supportFiles = DataModelHelper.GetProperty<List<DataReference>>(context, externalLoadData, "FilesData");
            string fileIdentifier = ExternalDataHelper.GetFileIdentifier(context, supportFiles);

            DataReference file = RegisterSupportFile(context, container, repoFile, localFilePath);
            return CreateSupportFileData(context, container, file, fileIdentifier);
        }

        /// <summary>
        /// Does the same registration as RegisterSupportFile, but also stores the registered file
        /// in newFileRef's File property before associating it with the container.
        /// </summary>
        public static DataReference RegisterFile(IFullContext context, DataContainerReference container, DataReference newFileRef, DataReference repoFile, string localFilePath)
        {
            string location = repoFile == null ? localFilePath : DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, repoFile, "LocalLocation");
            DataReference type = ExternalDataHelper.GetInputFileTypeReference(context, location);
            DataReference file = repoFile == null ? RegisterFileCommand.InvokeAndWait(context, localFilePath, null, type) : RegisterFileCommand.InvokeAndWait(context, null, repoFile, type);

            DataModelHelper.SetProperty<DataReference>(context, newFileRef, "File", file);
            AssociateFileWithContainerCommand.InvokeAndWait(context, file, container);

            return file;
        }

        /// <summary>
        /// Appends the entry under the container lock, which mutates the caller's list, and writes
        /// the list back to FilesData. The identifier is computed from the updated list, so it
        /// already includes the new entry, and is stored on the entry's FileDataProperty.
        /// </summary>
        public static DataReference InsertFile(IFullContext context, DataContainerReference containerRef, DataReference filesData, DataReference newFileRef, List<DataReference> fileList)
        {
            using (context.ContainerWriteLock(containerRef))
            {
                fileList.Add(newFileRef);
            }
            DataModelHelper.SetProperty<List<DataReference>>(context, filesData, "FilesData", fileList);

            string identifier = ExternalDataHelper.GetFileIdentifier(context, fileList);
            DataReference emdProperty = DataModelHelper.GetProperty<DataReference>(context, newFileRef, "FileDataProperty");
            DataModelHelper.SetProperty<string>(context, emdProperty, "FileIdentifier", identifier);

            return newFileRef;
        }

        /// <summary>
        /// Swaps the file behind an existing entry. The old file is released, the new one is
        /// registered and associated, and the recent-files list, ApplicationSource and the setup
        /// icon are then brought up to date.
        /// </summary>
        public static void ModifyFile(IFullContext context, DataReference existingFile, DataReference repoFile, string localFilePath, bool isExternalLoad)
        {
            DataReference fileRef = DataModelHelper.GetProperty<DataReference>(context, existingFile, "File");
            UnregisterFileCommand.InvokeAndWait(context, fileRef, null, false);
            // ReferenceCount is read after unregistering. A value of zero means nothing else still
            // uses the file, so only then is it detached from the container.
            long refCount = DataModelHelper.GetProperty<long>(CurrentContext.AsQueryContext, fileRef, "ReferenceCount");
            if (refCount == 0)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, fileRef, existingFile.Container);
            }

            // The entry's File is cleared before the new file is registered, so it never points at
            // the released file.
            DataModelHelper.SetProperty<DataReference>(context, existingFile, "File", null);

            string location = repoFile != null ? DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, repoFile, "LocalLocation") : localFilePath;
            DataReference type = ExternalDataHelper.GetInputFileTypeReference(context, location);
            DataReference newFileRef = repoFile != null ? RegisterFileCommand.InvokeAndWait(context, null, repoFile, type) : RegisterFileCommand.InvokeAndWait(context, localFilePath, null, type);

            DataModelHelper.SetProperty<DataReference>(context, existingFile, "File", newFileRef);

            AssociateFileWithContainerCommand.InvokeAndWait(context, newFileRef, existingFile.Container);

            // The recent-files list records whichever source was used: the repository reference or
            // the local path.
            if (repoFile != null)
            {
                RecentlyUsedFilesManager.AddFile(repoFile, "ExternalFile");
            }
            else
            {
                RecentlyUsedFilesManager.AddFile(localFilePath, "ExternalFile");
            }

            // ApplicationSource is worked out from the new file's extension and written only when
            // a FileDataProperty exists.
            string appSource = ExternalModelHelper.GetApplicationSourceForFile(context, newFileRef);
            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, existingFile, "FileDataProperty");
            if (fileDataProperty != null)
            {
                DataModelHelper.SetProperty<string>(context, fileDataProperty, "ApplicationSource", appSource);
            }

            // Passing null for the file array asks for the icon to be refreshed from the
            // container's data alone.
            ExternalModelHelper.UpdateSetupDataObjectIcon(context, existingFile.Container, null);
        }

        /// <summary>
        /// Inserts a new entry from a local path.
        /// </summary>
        public static DataReference InsertFile(IFullContext context, DataContainerReference container, DataReference root, string localFilePath)
        {               
            return InsertExternalModelFile(context, container, root, null, localFilePath);
        }

        /// <summary>
        /// Inserts a new entry from a repository file.
        /// </summary>
        public static DataReference InsertFile(IFullContext context, DataContainerReference container, DataReference root, DataReference repoFile)
        {
            return InsertExternalModelFile(context, container, root, repoFile, null);
        }

        /// <summary>
        /// A null file does nothing. Otherwise the file is detached from the container first and
        /// then unregistered, both through the ambient command context.
        /// </summary>
        public static void UnregisterFile(DataReference file, DataContainerReference container)
        {
            if (file != null)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, container);

                // A CommandFailedException from unregistering is swallowed, so the file stays
                // detached from the container even when unregistering fails.
                try
                {
                    UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, null, false);
                }
                catch (CommandFailedException)
                {
                }
            }
        }

        /// <summary>
        /// Builds the path from the active addin directory for systemId under "ELD" joined with the
        /// output's TranslationIdentifier. Unlike GetOutputDirectory, the directory is not
        /// prepared.
        /// </summary>
        public static string GetOutputDirectoryForNewSystem(IFullContext context, string systemId, ExternalModelFileDataOutput fileDataOutput)
        {
            string outputDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "ELD");
            outputDir = Path.Combine(outputDir, fileDataOutput.TranslationIdentifier);
            return outputDir;
        }

        /// <summary>
        /// The base is the working directory of the container that owns the output object. The
        /// directory is prepared before the path is returned.
        /// </summary>
        public static string GetOutputDirectory(IFullContext context, ExternalModelFileDataOutput fileDataOutput)
        {
            string outputDir = Path.Combine(Addin.GetAddinWorkingDirectory(context, fileDataOutput.Container.ContainerReference), fileDataOutput.TranslationIdentifier);

            CommonHelper.PrepareOutputDirectory(outputDir);

            return outputDir;
        }

        /// <summary>
        /// Moves an output's main file and its supporting files into outputDirectory, keeping their
        /// file names, and re-registers them there. When copy is false nothing is copied, and the
        /// new registrations still point at the destination paths.
        /// </summary>
        public static void RemapOutputFiles(IFullContext context, ExternalModelFileDataOutput externalLoadFileDataOutput, string outputDirectory, bool copy, DataContainerReference containerRefDest)
        {
            if (externalLoadFileDataOutput.File != null)
            {
                string modelFilePath = DataModelHelper.GetProperty<string>(context, externalLoadFileDataOutput.File, "Location");
                if (!string.IsNullOrEmpty(modelFilePath))
                {
                    // Example: a Location of /work/model.ext with outputDirectory /out gives
                    // /out/model.ext.
                    string destFile = Path.Combine(outputDirectory, Path.GetFileName(modelFilePath));
                    if (copy)
                    {
                        try
                        {
                            // A copy failure for the main file stops the remap before anything
                            // is unregistered.
                            File.Copy(modelFilePath, destFile);
                        }
                        catch (Exception ex)
                        {
                            // File.Copy without an overwrite flag throws if the destination
                            // already exists; every failure is rethrown as a user-readable failure
                            // carrying the original message.
                            throw new UserReadableFailureException("Could not copy output files. More information" + ex.Message);
                        }
                        }
                    
                    // Removes the current File from the data model
                    UnregisterFile(externalLoadFileDataOutput.File, externalLoadFileDataOutput.Container.ContainerReference);

                    // The main file's type is taken from its original path, whereas supporting
                    // files use their destination path.
                    DataReference modelFileType = GetFileTypeOfFileQuery.InvokeAndWait(context, modelFilePath);
                    DataReference newModelFile = RegisterFileCommand.InvokeAndWait(context, destFile, null, modelFileType);
                    // The output object is pointed at the new file before that file is associated
                    // with containerRefDest.
                    externalLoadFileDataOutput.File = newModelFile;
                    AssociateFileWithContainerCommand.InvokeAndWait(context, newModelFile, containerRefDest);
                }

                // Supporting files are remapped even when the main file had no Location, because
                // this loop sits outside that check.
                List<DataReference> supportFiles = CommonHelper.GetSupportingFiles(externalLoadFileDataOutput.FileDataProperty);
                foreach (DataReference supportFile in supportFiles)
                {
                    // First obtain the existing file
                    DataReference file = DataModelHelper.GetProperty<DataReference>(context, supportFile, "File");
                    // Each supporting file's current path is read from its registered file's
                    // Location.
                    string supportExtFilePath = DataModelHelper.GetProperty<string>(context, file, "Location");

                    // Create a version of the file with the correct location
                    string destSuppFile = Path.Combine(outputDirectory, Path.GetFileName(supportExtFilePath));

                    // The copy happens before re-registration, so a failed copy throws while the
                    // data still points at the original file.
                    if (copy)
                    {
                        try
                        {
                            File.Copy(supportExtFilePath, destSuppFile);
                        }
                        catch (Exception ex)
                        {
                            throw new UserReadableFailureException("Could not copy supporting output files. More information" + ex.Message);
                        }
                    }

                    // Remove the file from the system
                    UnregisterFile(file, externalLoadFileDataOutput.Container.ContainerReference);

                    // Register the new file
                    DataReference supportFileType = GetFileTypeOfFileQuery.InvokeAndWait(context, destSuppFile);
                    // Re-registration at the destination path gives the supporting file a new file
                    // reference.
                    file = RegisterFileCommand.InvokeAndWait(context, destSuppFile, null, supportFileType);

                    // Point the support file data at the new file
                    DataModelHelper.SetProperty<DataReference>(context, supportFile, "File", file);
                    // Supporting files are associated with the output's own container, not with
                    // containerRefDest as the main file is.
                    AssociateFileWithContainerCommand.InvokeAndWait(context, file, externalLoadFileDataOutput.Container.ContainerReference);
                }
            }
        }

        /// <summary>
        /// Creates the entry objects, registers the source file into the entry, sets
        /// ApplicationSource from the file's extension, and then appends the entry to root's
        /// FilesData list.
        /// </summary>
        private static DataReference InsertExternalModelFile(IFullContext context, DataContainerReference containerRef, DataReference root, DataReference repoFile, string localFilePath)
        {
            List<DataReference> fileList = DataModelHelper.GetProperty<List<DataReference>>(context, root, "FilesData");
            DataObjectContainer container = context.Project.GetContainerObject(containerRef, ExternalLoadConstants.MagicKey) as DataObjectContainer;

            DataReference fileDataPropertyRef = null;
            // The entry exists before registration because RegisterFile writes the registered file
            // into the entry's File property.
            DataReference newFileRef = CreateExternalModelFile(context, containerRef, container, out fileDataPropertyRef);
            DataReference file = RegisterFile(context, containerRef, newFileRef, repoFile, localFilePath);

            string appSource = ExternalModelHelper.GetApplicationSourceForFile(context, file);
            DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, newFileRef, "FileDataProperty");
            if (fileDataProperty != null)
            {
                DataModelHelper.SetProperty<string>(context, fileDataProperty, "ApplicationSource", appSource);
            }

            // Root is passed as the filesData object, so its FilesData property receives the
            // updated list.
            return InsertFile(context, containerRef, root, newFileRef, fileList);
        }

        /// <summary>
        /// Builds an ExternalModelFileData together with its input property object and its output
        /// object. Creation happens under two separate holds of the container write lock, and the
        /// returned reference is the file data itself.
        /// </summary>
        private static DataReference CreateExternalModelFile(IFullContext context, DataContainerReference containerRef, DataObjectContainer container, out DataReference fileDataPropertyRef)
        {
            ExternalModelFileData fileData;
            DataReference fileDataRef;
            using (context.ContainerWriteLock(containerRef))
            {
                fileData = new ExternalModelFileData("ExternalModelFileData", container);
                fileDataRef = fileData.GetDataReference();
            }

            using (context.ContainerWriteLock(containerRef))
            {
                ExternalModelFileDataProperty fileDataProperty = new ExternalModelFileDataProperty("ExternalModelFileDataProperty", container);
                // Length units come from the project's unit system and are used for the origin
                // coordinates; angle units are used for the rotation values.
                string lengthUnit = Addin.GetUnitForUnitSystem("Length", null);
                fileDataProperty.LengthUnit = lengthUnit;
                fileDataProperty.UnitSystem = Addin.GetProjectUnitSystem;
                fileDataProperty.OriginXUnit = lengthUnit;
                fileDataProperty.OriginYUnit = lengthUnit;
                fileDataProperty.OriginZUnit = lengthUnit;

                string angleUnit = Addin.GetUnitForUnitSystem("Angle", null);
                fileDataProperty.ThetaXYUnit = angleUnit;
                fileDataProperty.ThetaYZUnit = angleUnit;
                fileDataProperty.ThetaZXUnit = angleUnit;

                fileDataPropertyRef = fileDataProperty.GetDataReference();
                fileData.FileDataProperty = fileDataPropertyRef;

                ExternalModelFileDataOutput fileDataOutput = new ExternalModelFileDataOutput("ExternalModelFileDataOutput", container);
                // A fresh GUID gives each output its own directory name, which the
                // output-directory helpers then use.
                fileDataOutput.TranslationIdentifier = Guid.NewGuid().ToString();
                fileData.Output = fileDataOutput.GetDataReference();

                ExternalModelFileDataProperty outputFileDataProperty = new ExternalModelFileDataProperty("ExternalModelFileDataProperty", container);
                // The copy runs after the units are set, so the output's property object starts
                // with the same units as the input.
                ExternalModelFileDataProperty.CopyFileDataProperties(fileDataProperty, outputFileDataProperty);
                fileDataOutput.FileDataProperty = outputFileDataProperty.GetDataReference();
            }

            return fileDataRef;
        }
    }
}
