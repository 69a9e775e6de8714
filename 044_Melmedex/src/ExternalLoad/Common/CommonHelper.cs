namespace Melmedex.ExternalLoad.Common
{
    using System.Collections.Generic;
    using System.IO;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.Units.Queries;
    using Melmedex.Utilities;
    using System.Linq;

    /// <summary>
    /// Static helpers shared by the external load and model add-in code. Most members read the
    /// ambient CurrentContext rather than taking a context argument, so they assume a current
    /// project is open.
    /// </summary>
    internal class CommonHelper
    {
        /// <summary>
        /// Given an external data file data object, returns the whole external data file data object of which it is part
        /// </summary>
        /// <param name="fileDataProperty">The file data object to inspect</param>
        /// <returns>The external data file data object that contains the given data object</returns>
        internal static DataReference GetExternalFileData(DataReference fileDataProperty)
        {
            if (fileDataProperty == null)
            {
                return null;
            }

            // A data object with no container cannot belong to any setup, so there is nothing to
            // search and null is returned.
            DataContainerReference setupDataContainer = fileDataProperty.Container;
            if (setupDataContainer == null)
            {
                return null;
            }

            IQueryContext queryContext = CurrentContext.AsQueryContext;
            DataReference loadDataRef = GetExternalLoadDataReference(queryContext, setupDataContainer);

            if (loadDataRef == null)
            {
                return null;
            }

            // Each FilesData entry wraps one FileDataProperty. The entry whose property is the
            // same reference as the argument is the whole external file data object being looked
            // for.
            List<DataReference> fileDataList = DataModelHelper.GetProperty<List<DataReference>>(queryContext, loadDataRef, "FilesData");
            foreach (DataReference fileDataRef in fileDataList)
            {
                DataReference testFileDataProperty = DataModelHelper.GetProperty<DataReference>(queryContext, fileDataRef, "FileDataProperty");

                // Matches use reference equality on DataReference. With no match, or an empty
                // FilesData list, the loop falls through and null is returned.
                if (testFileDataProperty != null && testFileDataProperty == fileDataProperty)
                {
                    return fileDataRef;
                }
            }

            return null;
        }

        /// <summary>
        /// Determines if the specified path is valid for producing outputs. If the path
        /// specifies a design point that does not exist, then it should not be used.
        /// </summary>
        /// <param name="path">Path to the file.</param>
        /// <returns>True if file location is valid; false if it is invalid.</returns>
        internal static bool IsPathValidDesignPointLocation(string path)
        {
            // A path outside any design point is accepted. A design point path is accepted only
            // while that design point is the active one, so outputs are never produced into an
            // inactive design point.
            if (CurrentContext.AsCommandContext.Project.FileManager.IsDesignPointFile(path))
            {
                string designPointName =
                CurrentContext.AsCommandContext.Project.FileManager.GetDesignPointNameFromFile(path);
                if (CurrentContext.AsCommandContext.Project.FileManager.IsActiveDesignPoint(designPointName))
                {
                    // it is a design point set, and it is currently selected. This is good.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // not a design point set. This is good.
                return true;
            }
        }

        /// <summary>
        /// Determines if the specified path is the current design point.
        /// </summary>
        /// <param name="path">Path to the file.</param>
        /// <returns>True if file location is the current design point; false if it isn't.</returns>
        internal static bool IsPathCurrentDesignPoint(string path)
        {
            // Unlike IsPathValidDesignPointLocation, this returns false for paths outside any
            // design point. Only a path inside the active design point counts.
            if (CurrentContext.AsCommandContext.Project.FileManager.IsDesignPointFile(path))
            {
                string designPointName = CurrentContext.AsCommandContext.Project.FileManager.GetDesignPointNameFromFile(path);
                if (CurrentContext.AsCommandContext.Project.FileManager.IsActiveDesignPoint(designPointName))
                {
                    // it is a design point set, and it is currently selected. This is good.
                    return true;
                }
            }

            // file path doesn't point to the current design point.
            return false;
        }

        /// <summary>
        /// Get external load data object of a given container
        /// </summary>
        /// <param name="context">The query context</param>
        /// <param name="container">The container that stores the external load data</param>
        /// <returns>The reference to the external load data object</returns>
        internal static DataReference GetExternalLoadDataReference(IQueryContext context, DataContainerReference container)
        {
            // Only the first ExternalLoadData object in the container is used. If there are none,
            // null is returned instead of throwing.
            var dataList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ExternalLoadData");

            return ListOperations.IsEmpty(dataList) ? null : ListOperations.First(dataList);
        }

        /// <summary>
        /// Get the external load data object which has a particular type name
        /// </summary>
        /// <param name="context">the query context</param>
        /// <param name="container">the container that stores the external load data</param>
        /// <param name="type">the type name of the external load data object to get</param>
        /// <returns>the reference to the external load data object</returns>
        internal static DataReference GetExternalLoadDataReference(IQueryContext context, DataContainerReference container, string type)
        {
            var dataList = ProjectSchematicHelper.GetDataReferencesByType(context, container, type);

            return ListOperations.IsEmpty(dataList) ? null : ListOperations.First(dataList);
        }

        /// <summary>
        /// Clears out all of the generated external data output
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="container">The container that stores the external data output</param>
        internal static void ClearGeneratedOutput(IFullContext context, DataContainerReference container)
        {
            // Each generated output kind is looked up and cleaned on its own. A missing kind is
            // skipped, so a container with only some outputs is handled.
            var dataList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ExternalDataOutput");
            DataReference output = ListOperations.TryFirst(dataList);
            if (output != null)
            {
                // Cleaning goes through the ICleanable binding. The output objects stay in the
                // container; only their generated content is cleared.
                var cleanableOutput = context.Project.Bind<Melmedex.Addins.Infrastructure.Interfaces.ICleanable>(output);
                cleanableOutput.Clean();
            }

            var traceDataList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ExternalDataTraceOutput");
            DataReference traceOutput = ListOperations.TryFirst(traceDataList);
            if (traceOutput != null)
            {
                var cleanableOutput = context.Project.Bind<Melmedex.Addins.Infrastructure.Interfaces.ICleanable>(traceOutput);
                cleanableOutput.Clean();
            }

            var materialFieldDataList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ExternalDataMaterialFieldDataOutput");
            DataReference materialFieldOutput = ListOperations.TryFirst(materialFieldDataList);
            if (materialFieldOutput != null)
            {
                var cleanableOutput = context.Project.Bind<Melmedex.Addins.Infrastructure.Interfaces.ICleanable>(materialFieldOutput);
                cleanableOutput.Clean();
            }

            var modelDataList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ExternalModelOutput");
            DataReference modelOutput = ListOperations.TryFirst(modelDataList);
            if (modelOutput != null)
            {
                var cleanableOutput = context.Project.Bind<Melmedex.Addins.Infrastructure.Interfaces.ICleanable>(modelOutput);
                cleanableOutput.Clean();
            }

            var cdbDataList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ExternalDataCdbOutput");
            DataReference cdbOutput = ListOperations.TryFirst(cdbDataList);
            if (cdbOutput != null)
            {
                var cleanableOutput = context.Project.Bind<Melmedex.Addins.Infrastructure.Interfaces.ICleanable>(cdbOutput);
                cleanableOutput.Clean();
            }
        }

        /// <summary>
        /// Cleans out the specified container
        /// </summary>
        /// <param name="context">The command context</param>
        /// <param name="container">The setup container to clean</param>
        internal static void CleanSetupContainer(IFullContext context, DataContainerReference container)
        {
            // Clean the setup
            var setupDataList = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ExternalLoadData");
            DataReference setup = ListOperations.TryFirst(setupDataList);
            if (setup != null)
            {
                var cleanableSetup = context.Project.Bind<Melmedex.Addins.Infrastructure.Interfaces.ICleanable>(setup);
                cleanableSetup.Clean();
            }

            // The setup is cleaned before its generated outputs, so both the inputs and everything
            // derived from them are reset together.
            ClearGeneratedOutput(context, container);
        }

        /// <summary>
        /// Check if the unit system represented by the internal name given exists in the current project?
        /// </summary>
        /// <param name="internalSystemName">Internal name of the unit system to look for</param>
        /// <returns>true if exists else false</returns>
        internal static bool CheckIfUnitSystemExistsUsingInternalName(string internalSystemName)
        {
            // The query returns internal unit system names and also fills unitSystemNames. The
            // lookup is exact and case-sensitive, through List.IndexOf.
            var input = new System.Collections.Generic.List<string>();
            var unitSystemNames = new Output<System.Collections.ObjectModel.ReadOnlyCollection<string>>();
            unitSystemNames.Set(new System.Collections.ObjectModel.ReadOnlyCollection<string>(input));
            System.Collections.ObjectModel.ReadOnlyCollection<string> unitsystemschemaobjectfortest =
                GetUnitSystemsNamesQuery.InvokeAndWait(CurrentContext.AsCommandContext, unitSystemNames);
            var unitsystemschemaobjectfortestlist = unitsystemschemaobjectfortest.ToList();
            int unitschemaobjx = unitsystemschemaobjectfortestlist.IndexOf(internalSystemName);
            if (unitschemaobjx < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps the from user facing name to internal unit system name.
        /// </summary>
        /// <param name="userFacingName">Name of the user facing.</param>
        /// <returns>System.String.</returns>
        internal static string MapFromUserFacingNameToInternalUnitSystemName(string userFacingName)
        {
            var input = new System.Collections.Generic.List<string>();
            var unitSystemNames = new Output<System.Collections.ObjectModel.ReadOnlyCollection<string>>();
            unitSystemNames.Set(new System.Collections.ObjectModel.ReadOnlyCollection<string>(input));
            System.Collections.ObjectModel.ReadOnlyCollection<string> unitsystemschemaobjectfortest =
                GetUnitSystemsNamesQuery.InvokeAndWait(CurrentContext.AsCommandContext, unitSystemNames);
            var unitsystemschemaobjectfortestlist = unitsystemschemaobjectfortest.ToList();
            // After the query, unitSystemNames holds the user-facing names in the same order as
            // the returned internal names, so one index maps between the two lists. For example, a
            // user-facing name at index 2 maps to the internal name at index 2.
            var unitsystemsfacingnames = unitSystemNames.Get().ToList();
            int unitfacingobjx = unitsystemsfacingnames.IndexOf(userFacingName);
            if (unitfacingobjx < 0)
            {
                // An unknown name is passed through unchanged rather than rejected, so callers
                // cannot tell a mapped name from an unmapped one.
                return userFacingName;
            }

            return unitsystemschemaobjectfortestlist[unitfacingobjx];
        }

        /// <summary>
        /// Maps the from internal unit system name to user facing name.
        /// </summary>
        /// <param name="internalSystemName">Name of the internal system.</param>
        /// <returns>System.String.</returns>
        internal static string MapFromInternalUnitSystemNameToUserFacingName(string internalSystemName)
        {
            
            var input = new System.Collections.Generic.List<string>();
            var unitSystemNames = new Output<System.Collections.ObjectModel.ReadOnlyCollection<string>>();
            unitSystemNames.Set(new System.Collections.ObjectModel.ReadOnlyCollection<string>(input));
            System.Collections.ObjectModel.ReadOnlyCollection<string> unitsystemschemaobjectfortest =
                GetUnitSystemsNamesQuery.InvokeAndWait(CurrentContext.AsCommandContext, unitSystemNames);
            var unitsystemschemaobjectfortestlist = unitsystemschemaobjectfortest.ToList();
            var unitsystemsfacingnames = unitSystemNames.Get().ToList();
            // This is the reverse lookup. It relies on the same index alignment between the
            // internal and user-facing lists.
            int unitobjx = unitsystemschemaobjectfortestlist.IndexOf(internalSystemName);
            if (unitobjx < 0)
            {
                return internalSystemName;
            }

            return unitsystemsfacingnames[unitobjx];
        }

        /// <summary>
        /// Update setup data object icon.
        /// </summary>
        /// <param name="context">The interactive context</param>
        /// <param name="setupContainer">The setup container to update</param>
        /// <param name="loadDataRef">The load data to use when examining the setup status</param>
        /// <param name="files">The files to inspect. If null, uses all the files in the setup.</param>
        internal static void UpdateSetupDataObjectIcon(IFullContext context,
                       DataContainerReference setupContainer,
                       DataReference loadDataRef,
                       DataReference[] files)
        {
            // The icon shows missing data as soon as one checked file has an empty location or is
            // absent on disk. With no FilesData entries, or none selected, the icon stays "setup".
            bool exists = true;
            var fileDataList = DataModelHelper.
                GetProperty<List<DataReference>>(context, loadDataRef, "FilesData");
            foreach (DataReference filedata in fileDataList)
            {
                var fileref = DataModelHelper.
                    GetProperty<DataReference>(context, filedata, "File");
                // FilesData entries with no registered File are ignored and do not count as
                // missing.
                if (fileref != null)
                {
                    // A null files array means every file in the setup is checked. Otherwise only
                    // the listed files are checked.
                    if (files == null || IsFilePresent(files, fileref))
                    {
                        string filelocation = DataModelHelper.
                            GetProperty<string>(context, fileref, "Location");
                        if (string.IsNullOrEmpty(filelocation))
                        {
                            exists = false;
                            break;
                        }

                        if (!File.Exists(filelocation))
                        {
                            exists = false;
                            break;
                        }
                    }
                }
            }

            SetIconForContainerCommand.InvokeAndWait(
                context,
                setupContainer,
                exists ? "setup" : "external_data_missing");
        }

        /// <summary>
        /// Check to see if the file is present.
        /// </summary>
        /// <param name="files">The files to inspect.</param>
        /// <param name="file">The file to check for.</param>
        /// <returns>Returns true if the file is present.</returns>
        internal static bool IsFilePresent(DataReference[] files, DataReference file)
        {
            for (int i = 0; i < files.Length; i++)
            {
                // Comparison is by DataReference equality, matching how files are identified
                // elsewhere in this helper.
                if (files[i] == file)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Create a new data container of the given reporting type.
        /// </summary>
        /// <param name="type">The type to create.  Typically accessible locally through the setting of a symbol column.</param>
        /// <returns>Returns the new DataObjectContainer.</returns>
        internal static DataObjectContainer CreateDataContainer(string type)
        {
            DataObjectContainer data = new DataObjectContainer(type);
            // Entity types from the assembly holding ExternalDataOutput are registered so the
            // container can hold the external data output objects.
            data.AddEntityTypesFromAssembly(typeof(Melmedex.Addins.Infrastructure.ExternalDataDataTransfer.ExternalDataOutput).Assembly);
            return data;
        }

        /// <summary>
        /// Create and register a new file reference object in the project.
        /// </summary>
        /// <param name="context">The interactive context.</param>
        /// <param name="fileRef">The file reference, which is assumed to have at least a valid 'location' property.</param>
        /// <returns>Returns the registered file reference data object.</returns>
        internal static DataReference RegisterFile(IFullContext context, DataReference fileRef)
        {
            string location = DataModelHelper.
                GetProperty<string>(context, fileRef, "Location");
            // The file type is resolved from the location before registration, so the file is
            // registered with its detected type.
            DataReference fileType = GetFileTypeOfFileQuery.
                InvokeAndWait(context, location);
            DataReference file = RegisterFileCommand.InvokeAndWait(
                context, location, null, fileType);

            return file;
        }

        /// <summary>
        /// Gets the file data property associated with a file data object.
        /// </summary>
        /// <param name="fileData">The file data to query.</param>
        /// <returns>The file's associated file data property.</returns>
        internal static DataReference GetFileDataProperty(DataReference fileData)
        {
            return DataModelHelper
                .GetProperty<DataReference>(CurrentContext.AsQueryContext, fileData, "FileDataProperty");
        }

        /// <summary>
        /// Gets all of the file data property's supporting files.
        /// </summary>
        /// <param name="fileDataProperty">The file data property to query.</param>
        /// <returns>All the file data property's supporitng files.</returns>
        internal static List<DataReference> GetSupportingFiles(DataReference fileDataProperty)
        {
            return DataModelHelper
                .GetProperty<List<DataReference>>(
                    CurrentContext.AsQueryContext, fileDataProperty, "SupportingFiles");
        }

        /// <summary>
        /// Checks whether a file data has any supporting files.
        /// </summary>
        /// <param name="fileData">The file data to check</param>
        /// <returns>True if the given file data has any supporing file, false otherwise.</returns>
        public static bool HasSupportFile(DataReference fileData)
        {
            DataReference fileDataProperty = GetFileDataProperty(fileData);
            List<DataReference> supportingFiles = GetSupportingFiles(fileDataProperty);
            // The file data is expected to have a FileDataProperty with a non-null SupportingFiles
            // list; Count is read directly.
            return supportingFiles.Count > 0;
        }

        /// <summary>
        /// Creates the output directory if it does not exist. 
        /// Otherwise deletes all files from the output directory. 
        /// </summary>
        /// <param name="outputDirectory">The output directory with existing output files.</param>
        public static void PrepareOutputDirectory(string outputDirectory)
        {
            // An existing directory has its files deleted, so stale outputs from a previous run
            // cannot mix with new ones. Subdirectories are left in place.
            if (!Directory.Exists(outputDirectory))
            {
                Directory.CreateDirectory(outputDirectory);
            }
            else
            {
                // Make sure there are no output data files in the directory
                foreach (string file in Directory.EnumerateFiles(outputDirectory))
                {
                    File.Delete(file);
                }
            }
        }
    }
}
