/*
 * Attaches external load files and their supporting files to a data container and keeps their file
 * registrations and data objects in step. A new main file goes through CreateExternalLoadFile,
 * RegisterFile and InsertFile, and then gets a format type from its extension. Replacing a file
 * unregisters the old one, registers the new one, cleans the output and refreshes column data,
 * switching the format type when the new extension calls for it. Supporting files are registered,
 * associated with the container and wrapped in a supporting-file data object that carries an
 * identifier. RemapOutputFiles moves output registrations into a results directory, optionally
 * copying the files first.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalLoad.Core.Commands;
using Melmedex.ExternalLoad.Core.Commands.Standard;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.ExternalLoad.Core.DataModel.DataObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;

namespace Melmedex.ExternalLoad.Core
{
    /// <summary>
    /// Holds no fields, so all state lives in the project data model that the methods read and
    /// write, mostly through commands invoked synchronously with InvokeAndWait.
    /// </summary>
    public static class FileCommandHelper
    {
        /// <summary>
        /// Returns true when any main or supporting file of the existing entries is found in
        /// repoFiles, and marks the output of each such entry Dirty. Null or empty input on either
        /// side gives false.
        /// </summary>
        public static bool HasRepositoryFilesChanged(ReadOnlyCollection<DataReference> repoFiles, List<DataReference> existingList)
        {
            if (repoFiles == null || repoFiles.Count <= 0 || existingList == null || existingList.Count <= 0)
            {
                return false;
            }
            // changed stays true once any entry matches, so the result covers the whole list and
            // is not just the last entry's outcome.
            bool changed = false;
            DataReference referenceFile = null;
            foreach (DataReference fileData in existingList)
            {
                // The main file is checked before that entry's supporting files, and every entry
                // is visited.
                referenceFile = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, fileData, "File");
                // The lookup uses DataReference equality against the repository list, so the
                // entry's File property must reference the same registered file to count as
                // changed.
                bool entryChanged = repoFiles.Contains(referenceFile);
                if (!entryChanged)
                {
                    // Supporting files are reached through the entry's file data property, not
                    // through the entry itself.
                    DataReference fileDataProperty = CommonHelper.GetFileDataProperty(fileData);
                    List<DataReference> supportingFiles = CommonHelper.GetSupportingFiles(fileDataProperty);
                    // A null or empty supporting list leaves entryChanged false, so the entry is
                    // skipped.
                    if (supportingFiles != null && supportingFiles.Count > 0)
                    {
                        foreach (DataReference supportingFile in supportingFiles)
                        {
                            referenceFile = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, supportingFile, "File");
                            if (repoFiles.Contains(referenceFile))
                            {
                                entryChanged = true;
                                // One matching supporting file is enough for this entry, so the
                                // rest are not checked, but the outer loop still goes on so every
                                // changed entry gets marked.
                                break;
                            }
                        }
                    }
                }
                // A changed main file or supporting file marks that entry's output Dirty.
                if (entryChanged)
                {
                    DataReference output = DataModelHelper.GetProperty<DataReference>(CurrentContext.AsQueryContext, fileData, "Output");
                    // An entry without an output still counts toward the returned true; only the
                    // Dirty flag is skipped.
                    if (output != null)
                    {
                        DataModelHelper.SetProperty<bool>(CurrentContext.AsWriteContext, output, "Dirty", true);
                    }
                    changed = true;
                }

            }

            return changed;
        }

        /// <summary>
        /// Creates a supporting-file data object inside the container, pointing at the already
        /// registered file supportFile, with the given identifier and the Info format type, and
        /// returns its reference. The container object is fetched with
        /// ExternalLoadConstants.MagicKey; the as cast yields null if that object is not a
        /// DataObjectContainer.
        /// </summary>
        public static DataReference CreateSupportFileData(IFullContext context, DataContainerReference container, DataReference supportFile, string identifier)
        {
            DataReference suppFilesMain = null;
            ExternalLoadSupportingFileData suppFile = null;
            var container1 = context.Project.GetContainerObject(container, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            // The object is created and filled while the container write lock is held, since
            // constructing it writes into the container.
            using (context.ContainerWriteLock(container))
            {
                suppFile = new ExternalLoadSupportingFileData("ExternalLoadSupportingFileData", container1);
                suppFile.File = supportFile;
                suppFile.FileIdentifier = identifier;
                suppFile.FileType = SupportFileFormatType.Info;
            }

            // The reference is taken after the lock is released; the object itself already exists
            // in the container.
            suppFilesMain = suppFile.GetDataReference();
            return suppFilesMain;
        }

        /// <summary>
        /// Registers either a repository file or a local path as a project file and associates it
        /// with the container, returning the registered file. A non-null repoFile wins:
        /// localFilePath is then ignored, and the file type is looked up from the repository file's
        /// LocalLocation rather than from the local path.
        /// </summary>
        public static DataReference RegisterSupportFile(IFullContext context, DataContainerReference container, DataReference repoFile, string localFilePath)
        {
            string path = repoFile == null ? localFilePath : DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, repoFile, "LocalLocation");
            var filetype = ExternalDataHelper.GetInputFileTypeReference(context, path);
            DataReference targetFile = null;
            

            if (repoFile != null)
            {
                targetFile = RegisterFileCommand.InvokeAndWait(context, null, repoFile, filetype);
            }
            else
            {
                targetFile = RegisterFileCommand.InvokeAndWait(context, localFilePath, null, filetype);
            }

            // Association needs the reference that registration returns, so it must follow the
            // register call.
            AssociateFileWithContainerCommand.InvokeAndWait(context, targetFile, container);

            return targetFile;
        }

        /// <summary>
        /// Routes a repository source to the private overload with no local path; the new data
        /// object is returned but not added to any list here.
        /// </summary>
        public static DataReference InsertSupportFile(IFullContext context, DataContainerReference container, DataReference repoFile)
        {
            var filedata = InsertSupportFile(context, container, repoFile, null);
            return filedata;
        }

        /// <summary>
        /// Routes a local path to the private overload with no repository file.
        /// </summary>
        public static DataReference InsertSupportFile(IFullContext context, DataContainerReference container, string localFilePath)
        {
            var filedata = InsertSupportFile(context, container, null, localFilePath);
            return filedata;
        }

        /// <summary>
        /// Each pass overwrites uniqueID, so the result is the FileIdentifier of the last
        /// supporting file, and string.Empty when the list is empty. ModifySupportFile uses it to
        /// carry the identifier over to the replacement.
        /// </summary>
        public static string GetSupportFileGeneratedIdentifier(IQueryContext context, DataReference fileDataProperty)
        {
            List<DataReference> supportingFiles = DataModelHelper.GetProperty<List<DataReference>>(context, fileDataProperty, "SupportingFiles");
            string uniqueID = string.Empty;
            foreach (var supportFile in supportingFiles)
            {
                uniqueID = DataModelHelper.GetProperty<string>(context, supportFile, "FileIdentifier");
            }

            return uniqueID;
        }

        /// <summary>
        /// Replaces the supporting files of fileDataProperty with one registered from repoFile.
        /// </summary>
        public static DataReference ModifySupportFile(IFullContext context, DataReference fileDataProperty, DataContainerReference container, DataReference repoFile)
        {
            var suppFile = ModifySupportFile(context, fileDataProperty, container, repoFile, null);
            return suppFile;
        }

        /// <summary>
        /// Replaces the supporting files of fileDataProperty with one registered from a local path.
        /// </summary>
        public static DataReference ModifySupportFile(IFullContext context, DataReference fileDataProperty, DataContainerReference container, string localFilePath)
        {
            var suppFile = ModifySupportFile(context, fileDataProperty, container, null, localFilePath);
            return suppFile;
        }

        /// <summary>
        /// Registers the source file, stores it in the File property of newFileRef and associates
        /// it with the container. As in RegisterSupportFile, a non-null repoFile takes precedence
        /// over localFilePath for both the type lookup and registration.
        /// </summary>
        public static DataReference RegisterFile(IFullContext context, DataContainerReference container, DataReference newFileRef, DataReference repoFile, string localFilePath)
        {
            string path = repoFile == null ? localFilePath : DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, repoFile, "LocalLocation");
            var filetype = ExternalDataHelper.GetInputFileTypeReference(context, path);
            DataReference targetFile = repoFile == null ? RegisterFileCommand.InvokeAndWait(context, localFilePath, null, filetype) : RegisterFileCommand.InvokeAndWait(context, null, repoFile, filetype);
            DataModelHelper.SetProperty<DataReference>(context, newFileRef, "File", targetFile);
            AssociateFileWithContainerCommand.InvokeAndWait(context, targetFile, container);
            return targetFile;
        }


        /// <summary>
        /// Appends newFileRef to fileList, writes the list back as the FilesData of filesData, then
        /// stores an identifier computed from the updated list on the new entry's FileDataProperty.
        /// fileList is changed in place, so the caller's list holds the new entry too.
        /// </summary>
        public static DataReference InsertFile(IFullContext context, DataContainerReference containerRef, DataReference filesData, DataReference newFileRef, List<DataReference> fileList)
        {
            using (context.ContainerWriteLock(containerRef))
            {
                // The add happens under the container write lock because the list belongs to data
                // in that container.
                fileList.Add(newFileRef);
            }
            DataModelHelper.SetProperty<List<DataReference>>(context, filesData, "FilesData", fileList);

            // The identifier is computed after the add, so the new entry is part of the list that
            // GetFileIdentifier sees.
            string uniqueID = ExternalDataHelper.GetFileIdentifier(context, fileList);

            var fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, newFileRef, "FileDataProperty");
            DataModelHelper.SetProperty<String>(context, fileDataProperty, "FileIdentifier", uniqueID);
            return newFileRef;
        }

        /// <summary>
        /// Swaps the file behind an existing entry for a repository file or local path, then cleans
        /// the entry's output and refreshes its format and column data from the new path.
        /// </summary>
        public static void ModifyFile(IFullContext context, DataReference existingFile, DataReference repoFile, string localFilePath, bool isExternalLoad)
        {
            DataReference targetFile = DataModelHelper.GetProperty<DataReference>(context, existingFile, "File");
            UnregisterFileCommand.InvokeAndWait(context, targetFile, null, false);
            // ReferenceCount is read after unregistering, so the old file stays associated with
            // the container while anything else still refers to it; only at zero is it
            // disassociated.
            long referenceCount = DataModelHelper.GetProperty<long>(CurrentContext.AsQueryContext, targetFile, "ReferenceCount");
            if (referenceCount == 0)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, targetFile, existingFile.Container);
            }
            // File is cleared before the new file is registered, so the entry does not keep
            // pointing at an unregistered file while registration runs.
            DataModelHelper.SetProperty<DataReference>(context, existingFile, "File", null);
            // The same source rule as registration: a repoFile's LocalLocation is used when
            // present, otherwise localFilePath; this path also drives the format detection further
            // down.
            string path = repoFile != null ? DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, repoFile, "LocalLocation") : localFilePath;
            var filetype = ExternalDataHelper.GetInputFileTypeReference(context, path);
            DataReference file = repoFile != null ? RegisterFileCommand.InvokeAndWait(context, null, repoFile, filetype) : RegisterFileCommand.InvokeAndWait(context, localFilePath, null, filetype);
            DataModelHelper.SetProperty<DataReference>(context, existingFile, "File", file);
            AssociateFileWithContainerCommand.InvokeAndWait(context, file, existingFile.Container);
            // The recently used list records the source under the ExternalFile category, as a
            // repository reference or as a local path.
            if (repoFile != null)
            {
                RecentlyUsedFilesManager.AddFile(repoFile, "ExternalFile");
            }
            else
            {
                RecentlyUsedFilesManager.AddFile(localFilePath, "ExternalFile");
            }

            DataReference outputref = DataModelHelper.GetProperty<DataReference>(context, existingFile, "Output");
            // The output is bound through the query context so it can be cleaned as an ICleanable
            // object; when the bind gives null, cleaning is skipped.
            ExternalLoadFileDataOutput eledo = CurrentContext.AsQueryContext.Project.Bind<ExternalLoadFileDataOutput>(outputref);

            if (eledo != null)
            {
                ((ICleanable)eledo).Clean();
            }
            // Format and column data are refreshed from the new path after the output is cleaned.
            UpdateFileDataProperty(context, existingFile, path);

            // The container icon is refreshed last, after the file and format data are updated.
            ExternalDataHelper.UpdateSetupDataObjectIcon(context, existingFile.Container, null);
        }

        /// <summary>
        /// Path.GetExtension keeps the leading dot and the original case, so "Board.BRD" gives
        /// ".BRD", which is lowercased before matching.
        /// </summary>
        public static DataReference InsertExternalLoadFile(IFullContext context, DataContainerReference container, DataReference root, string localFilePath)
        {
            string fileExtension = Path.GetExtension(localFilePath);
            return HandleInsertExternalLoadFile(context, container, root, null, localFilePath, fileExtension);
        }

        /// <summary>
        /// The extension comes from the repository file's LocalLocation; if that path has no
        /// extension, GetExtension gives an empty string and the format falls back to Delimited.
        /// </summary>
        public static DataReference InsertExternalLoadFile(IFullContext context, DataContainerReference container, DataReference root, DataReference repoFile)
        {
            string path = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, repoFile, "LocalLocation");
            string fileExtension = Path.GetExtension(path);
            return HandleInsertExternalLoadFile(context, container, root, repoFile, null, fileExtension);
        }

        /// <summary>
        /// Disassociates the file from the container first and then unregisters it, both through
        /// CurrentContext's command context rather than a passed context. A null file does nothing.
        /// </summary>
        public static void UnregisterFile(DataReference file, DataContainerReference container)
        {
            if (file != null)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, container);
                try
                {
                    UnregisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, file, null, false);
                }
                catch (CommandFailedException)
                {
                    //We could fail to unregister the file if it's still in use (we failed to release it somewhere else)
                }
            }

        }

        /// <summary>
        /// Builds the output folder under the active addin directory for systemId and the ELD key,
        /// with the output's TranslationIdentifier (a GUID string set in CreateExternalLoadFile) as
        /// the last segment. Unlike GetOutputDirectory it does not prepare the directory.
        /// </summary>
        public static string GetOutputDirectoryForNewSystem(IFullContext context, string systemId, ExternalLoadFileDataOutput fileDataOutput)
        {
            string outputFilePath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "ELD");
            outputFilePath = Path.Combine(outputFilePath, fileDataOutput.TranslationIdentifier);
            return outputFilePath;
        }

        /// <summary>
        /// Uses the addin working directory of the output's own container, appends the
        /// TranslationIdentifier and prepares the directory before returning it.
        /// </summary>
        public static string GetOutputDirectory(IFullContext context, ExternalLoadFileDataOutput fileDataOutput)
        {
            string outputDirectory = Path.Combine(Addin.GetAddinWorkingDirectory(context, fileDataOutput.Container.ContainerReference), fileDataOutput.TranslationIdentifier);
            CommonHelper.PrepareOutputDirectory(outputDirectory);
            return outputDirectory;
        }

        /// <summary>
        /// Moves the registrations of an output's main file and supporting files into
        /// outputDirectory, keeping each file name; with copy set, the files are copied there
        /// first. Without copy, the new paths are registered without touching the disk. The main
        /// file is associated with containerRefDest, while supporting files are associated with the
        /// output's own container.
        /// </summary>
        public static void RemapOutputFiles(IFullContext context, ExternalLoadFileDataOutput externalLoadFileDataOutput, string outputDirectory, bool copy, DataContainerReference containerRefDest)
        {
            // With no main file the method returns at once, so supporting files are not remapped
            // either.
            if (externalLoadFileDataOutput.File == null)
            {
                return;
            }
            string oldFilePath = DataModelHelper.GetProperty<string>(context, externalLoadFileDataOutput.File, "Location");
            // An empty Location skips only the main file; the supporting files below are still
            // remapped.
            if (!string.IsNullOrEmpty(oldFilePath))
            {
                //Update output file data and registered file to point to the files in the results folder
                string newFilePath = Path.Combine(outputDirectory, Path.GetFileName(oldFilePath));
                if (copy)
                {
                    try
                    {
                        // A failed copy of the main file aborts with a user-readable error before
                        // the file is re-registered. For example, File.Copy throws if the
                        // target already exists, because overwrite is not requested.
                        System.IO.File.Copy(oldFilePath, newFilePath);
                    }
                    catch (Exception ex)
                    {
                        throw new UserReadableFailureException("Could not copy output file. More information" + ex.Message);
                    }
                }
                // The old registration is removed from the output's current container before the
                // new path is registered.
                UnregisterFile(externalLoadFileDataOutput.File, externalLoadFileDataOutput.Container.ContainerReference);
                // The file type is looked up from the old path here and from the new path for
                // supporting files; both paths share the same file name.
                var filetype = GetFileTypeOfFileQuery.InvokeAndWait(context, oldFilePath);
                DataReference outputFile = RegisterFileCommand.InvokeAndWait(context, newFilePath, null, filetype);
                // The new registration is stored on the output object directly before it is
                // associated with the destination container.
                externalLoadFileDataOutput.File = outputFile;
                AssociateFileWithContainerCommand.InvokeAndWait(context, outputFile, containerRefDest);
            }


            // Supporting files are read from the output's own FileDataProperty, the copy made in
            // CreateExternalLoadFile.
            var supportingFilesOutput = CommonHelper.GetSupportingFiles(externalLoadFileDataOutput.FileDataProperty);

            foreach (var supportingFileRef in supportingFilesOutput)
            {
                var originalSupportingFile = DataModelHelper.GetProperty<DataReference>(context, supportingFileRef, "File");
                string originalPath = DataModelHelper.GetProperty<string>(context, originalSupportingFile, "Location");
                string newFilePath = Path.Combine(outputDirectory, Path.GetFileName(originalPath));
                
                // The copy runs before re-registration, so a copy failure aborts with a
                // user-readable error while the data still points at the original file, and the
                // supporting files that follow are not processed.
                if (copy)
                {
                    try
                    {
                        System.IO.File.Copy(originalPath, newFilePath);
                    }
                    catch (Exception ex)
                    {
                        throw new UserReadableFailureException("Could not copy supporting output files. More information" + ex.Message);
                    }
                }
                // Each supporting file is unregistered, registered at the new path, written back
                // to its supporting-file data object and re-associated, in that order.
                UnregisterFile(originalSupportingFile, externalLoadFileDataOutput.Container.ContainerReference);
                var filetype = GetFileTypeOfFileQuery.InvokeAndWait(context, newFilePath);
                originalSupportingFile = RegisterFileCommand.InvokeAndWait(context, newFilePath, null, filetype);
                DataModelHelper.SetProperty<DataReference>(context, supportingFileRef, "File", originalSupportingFile);
                AssociateFileWithContainerCommand.InvokeAndWait(context, originalSupportingFile, externalLoadFileDataOutput.Container.ContainerReference);
            }
        }

        private static DataReference ModifySupportFile(IFullContext context, DataReference fileDataProperty, DataContainerReference container, DataReference repofile, string localFilePath)
        {
            // The identifier is read before RemoveSupportingFiles runs, because the removal drops
            // the list it comes from; the new data object reuses that identifier.
            string generatedIdentifier = GetSupportFileGeneratedIdentifier(context, fileDataProperty);
            RemoveSupportingFiles.InvokeAndWait(context, fileDataProperty);
            DataReference supportFile = RegisterSupportFile(context, container, repofile, localFilePath);
            return
            CreateSupportFileData(context, container, supportFile, generatedIdentifier);
        }

        /// <summary>
        /// Generates an identifier from the FilesData list of the container's ExternalLoadData
        /// object, registers the source, and wraps it in a new supporting-file data object.
        /// </summary>
        private static DataReference InsertSupportFile(IFullContext context, DataContainerReference container, DataReference repoFile, string localFilePath)
        {
            DataReference dataReference = null;
            dataReference = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, container);
            List<DataReference> fileList = DataModelHelper.GetProperty<List<DataReference>>(context, dataReference, "FilesData");
            string generatedIdentifier = ExternalDataHelper.GetFileIdentifier(context, fileList);
            DataReference supportFile = RegisterSupportFile(context, container, repoFile, localFilePath);
            var filedata = CreateSupportFileData(context, container, supportFile, generatedIdentifier);
            return filedata; 
        }

        private static DataReference HandleInsertExternalLoadFile(IFullContext context, DataContainerReference containerRef, DataReference root, DataReference repoFile, string localFilePath, string fileExtension)
        {
            // files is the live FilesData list of root; InsertFile appends to it and writes it
            // back.
            List<DataReference> files = DataModelHelper.GetProperty<List<DataReference>>(context, root, "FilesData");
            var container = context.Project.GetContainerObject(containerRef, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            DataReference fileDataPropertyReference = null;
            // The out parameter gives the main file data property reference, which SetFormatType
            // needs below.
            DataReference extLoadFile = CreateExternalLoadFile(context, containerRef, container, out fileDataPropertyReference);
            // Registration precedes InsertFile, so the entry already has its File when it joins
            // the list and gets its identifier.
            RegisterFile(context, containerRef, extLoadFile, repoFile, localFilePath);
            InsertFile(context, containerRef, root, extLoadFile, files);
            // fileExtension is null only when the path itself was null; an empty extension still
            // enters the block and ends in Delimited.
            if (fileExtension != null)
            {
                // Matching is by lowercase extension; any extension outside the nine listed, or
                // none, gives Delimited. For example "loads.CSV" becomes ".csv" and is set to
                // Delimited.
                fileExtension = fileExtension.ToLowerInvariant();
                if (fileExtension.ToLower(CultureInfo.CurrentCulture) == ".cdb")
                {
                    SetFormatType.InvokeAndWait(context, extLoadFile, fileDataPropertyReference, FormatType.Cdb);
                }
                else if (fileExtension.ToLower(CultureInfo.CurrentCulture) == ".axdt")
                {
                    SetFormatType.InvokeAndWait(context, extLoadFile, fileDataPropertyReference, FormatType.Axdt);
                }
                else if (fileExtension.ToLower(CultureInfo.CurrentCulture) == ".tgz")
                {
                    SetFormatType.InvokeAndWait(context, extLoadFile, fileDataPropertyReference, FormatType.Tgz);
                }
                else if (fileExtension.ToLower(CultureInfo.CurrentCulture) == ".anf")
                {
                    SetFormatType.InvokeAndWait(context, extLoadFile, fileDataPropertyReference, FormatType.Anf);
                }
                else if (fileExtension.ToLower(CultureInfo.CurrentCulture) == ".brd")
                {
                    SetFormatType.InvokeAndWait(context, extLoadFile, fileDataPropertyReference, FormatType.Brd);
                }
                else if (fileExtension.ToLower(CultureInfo.CurrentCulture) == ".mcm")
                {
                    SetFormatType.InvokeAndWait(context, extLoadFile, fileDataPropertyReference, FormatType.Mcm);
                }
                else if (fileExtension.ToLower(CultureInfo.CurrentCulture) == ".sip")
                {
                    SetFormatType.InvokeAndWait(context, extLoadFile, fileDataPropertyReference, FormatType.Sip);
                }
                else if (fileExtension.ToLower(CultureInfo.CurrentCulture) == ".bool")
                {
                    SetFormatType.InvokeAndWait(context, extLoadFile, fileDataPropertyReference, FormatType.Bool);
                }
                else if (fileExtension.ToLower(CultureInfo.CurrentCulture) == ".cond")
                {
                    SetFormatType.InvokeAndWait(context, extLoadFile, fileDataPropertyReference, FormatType.Cond);
                }
                else
                {
                    SetFormatType.InvokeAndWait(context, extLoadFile, fileDataPropertyReference, FormatType.Delimited);
                }
            }

            return extLoadFile;
        }

        /// <summary>
        /// Refreshes column data with the routine for the entry's current format, unless the new
        /// path's extension maps to a different format. For example, a Delimited entry given
        /// "x.cdb" is switched to Cdb and UpdateColumnsDataForDelimiter is not called.
        /// </summary>
        private static void UpdateFileDataProperty(IFullContext context, DataReference existingFile, string path)
        {
            var fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, existingFile, "FileDataProperty");
            FormatType formatType = DataModelHelper.GetProperty<FormatType>(context, fileDataProperty, "FormatType");

            if (formatType == FormatType.UserDefined)
            {
                if (!ChangeFormatOnDifferentFormatType(context, existingFile, FormatType.UserDefined, path))
                {
                    ExternalDataHelper.UpdateColumnsData(context, fileDataProperty);
                }
            }
            else if (formatType == FormatType.Delimited)
            {
                if (!ChangeFormatOnDifferentFormatType(context, existingFile, FormatType.Delimited, path))
                {
                    ExternalDataHelper.UpdateColumnsDataForDelimiter(context, existingFile);
                }
            }
            else if (formatType == FormatType.Cdb)
            {
                if (!ChangeFormatOnDifferentFormatType(context, existingFile, FormatType.Cdb, path))
                {
                    ExternalDataHelper.UpdateColumnDataForCdb(context, existingFile);
                }
            }
            else if (formatType == FormatType.Axdt)
            {
                if (!ChangeFormatOnDifferentFormatType(context, existingFile, FormatType.Axdt, path))
                {
                    AXDTFormatHelper.UpdateColumnDataForAXDT(context, existingFile);
                }
            }
            else
            {
                // Formats without their own branch, such as Tgz or Bool, use the general column
                // update when the format stays the same.
                if (!ChangeFormatOnDifferentFormatType(context, existingFile, formatType, path))
                {
                    ExternalDataHelper.UpdateColumnsData(context, fileDataProperty);
                }
            }
        }

        /// <summary>
        /// Maps the path's extension to a format type, defaulting to Delimited when none of the
        /// nine extensions matches, and calls SetFormatType only when that type differs from
        /// oldType, returning whether it did. No extension maps to UserDefined, so an entry of that
        /// type is switched to the detected type.
        /// </summary>
        private static bool ChangeFormatOnDifferentFormatType(IFullContext context, DataReference existingFile, FormatType oldType, string path)
        {
            FormatType newType = FormatType.Delimited;
            var fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, existingFile, "FileDataProperty");
            if (IsCdbFile(path))
            {
                newType = FormatType.Cdb;
            }
            else if (IsAXDTFile(path))
            {
                newType = FormatType.Axdt;
            }
            else if (IsMcmFile(path))
            {
                newType = FormatType.Mcm;
            }
            else if (IsBrdFile(path))
            {
                newType = FormatType.Brd;
            }
            else if (IsSipFile(path))
            {
                newType = FormatType.Sip;
            }
            else if (IsAnfFile(path))
            {
                newType = FormatType.Anf;
            }
            else if (IsTgzFile(path))
            {
                newType = FormatType.Tgz;
            }
            else if (IsBoolFile(path))
            {
                newType = FormatType.Bool;
            }
            else if (IsCondFile(path))
            {
                newType = FormatType.Cond;
            }
            // Returning false tells the caller the format is unchanged and column data still needs
            // refreshing.
            if (oldType != newType)
            {
                SetFormatType.InvokeAndWait(context, existingFile, fileDataProperty, newType);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lowercases the actual extension, so targetFileExtension must be given lowercase with its
        /// dot; "Model.AXDT" matches ".axdt". A null path yields a null extension and returns
        /// false.
        /// </summary>
        private static bool IsFileUsingExtension(string filePath, string targetFileExtension)
        {
            string ext = Path.GetExtension(filePath);
            if (ext != null && ext.ToLowerInvariant() == targetFileExtension)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// These one-line checks feed the extension order in ChangeFormatOnDifferentFormatType;
        /// each compares against a single lowercase extension.
        /// </summary>
        private static bool IsCdbFile(string filePath)
        {
            return IsFileUsingExtension(filePath, ".cdb");
        }

        private static bool IsAXDTFile(string filePath)
        {
            return IsFileUsingExtension(filePath, ".axdt");
        }

        private static bool IsMcmFile(string filePath)
        {
            return IsFileUsingExtension(filePath, ".mcm");
        }

        private static bool IsBrdFile(string filePath)
        {
            return IsFileUsingExtension(filePath, ".brd");
        }

        private static bool IsSipFile(string filePath)
        {
            return IsFileUsingExtension(filePath, ".sip");
        }

        private static bool IsAnfFile(string filePath)
        {
            return IsFileUsingExtension(filePath, ".anf");
        }

        private static bool IsTgzFile(string filePath)
        {
            return IsFileUsingExtension(filePath, ".tgz");
        }

        private static bool IsBoolFile(string filePath)
        {
            return IsFileUsingExtension(filePath, ".bool");
        }

        private static bool IsCondFile(string filePath)
        {
            return IsFileUsingExtension(filePath, ".cond");
        }

        /// <summary>
        /// Builds a new file data object, then under a second write lock its property object with
        /// length and angle units from the current unit system, an output object with a fresh GUID
        /// as TranslationIdentifier, and a separate property object for the output. Returns the
        /// file data reference and passes the original property reference out.
        /// </summary>
        private static DataReference CreateExternalLoadFile(IFullContext context, DataContainerReference containerRef, DataObjectContainer container, out DataReference fileDataPropertyReference)
        {
            ExternalLoadFileData fileData;
            DataReference fileRef;
            using (context.ContainerWriteLock(containerRef))
            {
                fileData = new ExternalLoadFileData("ExternalLoadFileData", container);
                fileRef = fileData.GetDataReference();
            }

            using (context.ContainerWriteLock(containerRef))
            {
                var fileDataProperty = new ExternalLoadFileDataProperty("ExternalLoadFileDataProperty", container);
                fileDataPropertyReference = fileDataProperty.GetDataReference();

                // A single length unit is applied to the length and all three origin axes, and a
                // single angle unit to all three rotation angles.
                string length = Addin.GetUnitForUnitSystem("Length", null);
                fileDataProperty.LengthUnit = length;
                fileDataProperty.OriginXUnit = length;
                fileDataProperty.OriginYUnit = length;
                fileDataProperty.OriginZUnit = length;

                string angle = Addin.GetUnitForUnitSystem("Angle", null);
                fileDataProperty.ThetaXYUnit = angle;
                fileDataProperty.ThetaYZUnit = angle;
                fileDataProperty.ThetaZXUnit = angle;

                var propertyRef = fileDataProperty.GetDataReference();
                fileData.FileDataProperty = propertyRef;

                var fileDataOutput = new ExternalLoadFileDataOutput("ExternalLoadFileDataOutput", container);
                // A new GUID per file gives each output its own folder name in GetOutputDirectory
                // and GetOutputDirectoryForNewSystem.
                fileDataOutput.TranslationIdentifier = Guid.NewGuid().ToString();
                fileData.Output = fileDataOutput.GetDataReference();
                var clonedProperty = new ExternalLoadFileDataProperty("ExternalLoadFileDataProperty", container);
                // The copy is taken after the units are set, so it starts from the filled-in
                // property; the output then holds a distinct object from the file data's own
                // property.
                ExternalLoadFileDataProperty.CopyFileDataProperties(fileDataProperty, clonedProperty);
                fileDataOutput.FileDataProperty = clonedProperty.GetDataReference();
            }

            return fileRef;
        }
    }
}
