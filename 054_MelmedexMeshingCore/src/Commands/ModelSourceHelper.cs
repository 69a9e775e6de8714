using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.UI.Views;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities;
using Core = Melmedex.Core;

namespace Melmedex.Meshing.Core.Commands
{
	/// <summary>
	/// Contains utility methods to copy the Meshing Model as per the Workbench requirements.
	/// </summary>
	public class ModelSourceHelper
	{
		/// <summary>
		/// Target directory is the system's "MECH" add-in working directory plus the upstream
		/// container name, e.g. &lt;workdir&gt;/&lt;containerName&gt;/file.ext.
		/// </summary>
		internal static string BuildUniqueFileNameToCopy(IFullContext context,
		                                                 string systemId,
		                                                 DataContainerReference upstreamContainer,
		                                                 string sourceFilePath,
		                                                 List<string> doNotOverridePaths)
		{
			var activeWorkingDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
			var sourceTransferFilesDir = Path.Combine(activeWorkingDir, upstreamContainer.Name);
			return BuildUniqueFileNameToCopy(sourceTransferFilesDir, sourceFilePath, doNotOverridePaths);
		}

		/// <summary>
		/// Picks the first path not in doNotOverridePaths by inserting a counter before the
		/// extension: "a.pmdb", then "a.1.pmdb", "a.2.pmdb". The chosen path is not added to the
		/// list, so callers that need several unique names must add it themselves.
		/// </summary>
		internal static string BuildUniqueFileNameToCopy(string dataTransferFilesDirectory,
			string sourceFilePath, List<string> doNotOverridePaths)
		{
			var fileExtension = Path.GetExtension(sourceFilePath);
			var outputFileBaseName = Path.Combine(dataTransferFilesDirectory, Path.GetFileNameWithoutExtension(sourceFilePath));
			var outputFilePath = outputFileBaseName + fileExtension;
			var nSuffix = 1;
			// On Unix, "A.pmdb" and "a.pmdb" are different files, so comparison is exact;
			// elsewhere the file system ignores case and so does the check.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				//case sensitive
				while (doNotOverridePaths.Contains(outputFilePath))
				{
					outputFilePath = outputFileBaseName + '.' + nSuffix++
						+ fileExtension;
				}
			}
			else
			{
				//case insensitive
				while (doNotOverridePaths.Exists(da => string.Compare(da, outputFilePath, true) == 0))
				{
					outputFilePath = outputFileBaseName + '.' + nSuffix++
						+ fileExtension;
				}
			}
			return outputFilePath;
		}

		
		/// <summary>
		/// Prepare Mesh working directories for data transfer
		/// </summary>
		/// <param name="context">Mesh command context</param>
		/// <param name="dataTransferFilesDirectory">Working directory for transferring data from upstream containers</param>
		/// <param name="handleExtensions">List of types which is handled this method</param>
		public static void PrepareForFileTransfer(IFullContext context, string dataTransferFilesDirectory, List<string> handleExtensions)
		{
			// A fresh directory has nothing to clean, so the backup step only runs for an existing
			// one.
			if (!Directory.Exists(dataTransferFilesDirectory))
			{
				Directory.CreateDirectory(dataTransferFilesDirectory);
			}
			else
			{
				//If the working directory already exists, move existing files to Backup directory
				string[] fileList = Directory.GetFiles(dataTransferFilesDirectory);
				foreach (string filePath in fileList)
				{
					// Workbench's ProjectManager only cleans files with pre-defined extension names, which are fluent.msh, mechdat.h5 or GTMFile.xml.
					// So there exist the potential risk that any other files might be left over from other runs of the system.
					// If Mechanical cleans these files manually, it must be caution to delete "xml" files. Because the folder containing simulation files
					// should not have "xml" files in Meshing application project, and all "*xml" files should be deleted.
					string extension = Path.GetExtension(filePath);
					// Extensions are compared exactly, including the leading dot and case, so
					// handleExtensions must hold entries like ".xml".
					if (handleExtensions.Contains(extension))
					{
						context.Project.FileManager.MoveFileToBackup(filePath);
						// The delete covers the case where MoveFileToBackup leaves the original
						// file in place.
						if (File.Exists(filePath))
						{
							File.Delete(filePath);
						}
					}
				}
			}
		}

		/// <summary>
		/// Cleans and cached mesh from old system linking.
		/// </summary>
		internal static void CleanCachedSources(IFullContext context, DataContainerReference modelContainerReference)
		{
			// Nothing is resolved or unregistered when the model has no upstream generated meshes.
			List<DataReference> upstreamGeneratedMeshes = DuplicateModelForDuplicateBase.GetUpstreamGeneratedMeshes(context, modelContainerReference);
			if (upstreamGeneratedMeshes.Count == 0)
				return;

			var systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelContainerReference);
			// Paths are rebuilt with the same naming rule used when copying, so they point to the
			// transferred copies and not the upstream originals.
			IEnumerable<string> files = GetGeneratedMeshFiles(context, upstreamGeneratedMeshes, systemID);

			foreach (string file in files)
			{
				UnregisterTransferFile(context, file);
			}
		}

		/// <summary>
		/// Returns the path unchanged and lists its companion files, e.g. "m.pmdb" gives
		/// "m.pmdb.xml", "m.acmo", "m.pmdb", "m.pmdb.xml"; the set drops the repeated entry. A null
		/// or empty path gives an empty set.
		/// </summary>
		internal static string GetFilePath(IQueryContext context, string strFileLocation, out Set<string> auxillaryFiles)
		{
			auxillaryFiles = new Set<string>();
			if (!string.IsNullOrEmpty(strFileLocation))
			{
				auxillaryFiles.Add(strFileLocation + ".xml");
				auxillaryFiles.Add(Path.ChangeExtension(strFileLocation, ".acmo"));
				auxillaryFiles.Add(Path.ChangeExtension(strFileLocation, ".pmdb"));
				auxillaryFiles.Add(Path.ChangeExtension(strFileLocation, ".pmdb") + ".xml");
			}

			return strFileLocation;
		}

		internal static void UnregisterTransferFile(IFullContext context, string sourceFile)
		{
			Set<string> auxiliaryFiles;
			string sourceFileForUnregister = GetFilePath(context, sourceFile, out auxiliaryFiles);

			// Empty paths stop here, so no query runs and no directory is deleted.
			if (string.IsNullOrEmpty(sourceFileForUnregister))
				return;

			// Remove existing model file locations  
			var modelReference = GetRegisteredFileQuery.InvokeAndWait(context, sourceFileForUnregister);
			if (modelReference != null)
			{
				// The main file is unregistered as done by the node and waits for locks; auxiliary
				// files below use the opposite flags.
				UnregisterFileCommand.InvokeAndWait(context, modelReference, false, false);
			}

			// Manually locked depends on whether its from the calling class or cleaning data source
			// e.g. following are some pmdb auxilary files like .acmo .pmdb .pmdb.xml are manually locked
			// when we clean data source. So same needs to be unlocked manually as well
			foreach (var file in auxiliaryFiles)
			{
				// Auxiliary files that were never produced are skipped, so the set may list more
				// files than exist on disk.
				if (string.IsNullOrEmpty(file) || !File.Exists(file))
				{
					continue;
				}

				var fileReference = GetRegisteredFileQuery.InvokeAndWait(context, file);
				// A reference that is no longer alive is skipped but the file is still backed up
				// and deleted.
				if (fileReference != null && fileReference.IsAlive)
				{
					UnregisterFileCommand.InvokeAndWait(context, fileReference, false, false);
				}

				context.Project.FileManager.MoveFileToBackup(file);

				if (File.Exists(file))
				{
					File.Delete(file);
				}
			}

			// Directory.Delete without the recursive flag only removes an empty directory, so the
			// directory stays while other transferred files remain.
			var containerDirectory = Path.GetDirectoryName(sourceFileForUnregister);
			if (!string.IsNullOrEmpty(containerDirectory) && Directory.Exists(containerDirectory))
			{
				try
				{
					// Remove dataTransferFilesDirectory if it is empty
					Directory.Delete(containerDirectory);
				}
				catch (System.IO.IOException)
				{
					// Do nothing, unable to delete the Directory if Directory is Not empty.
				}
			}
		}

		/// <summary>
		/// doNotOverridePaths is never filled, so every mesh maps to its base name with no numeric
		/// suffix, and meshes sharing a container and file name collapse into one entry of the set.
		/// </summary>
		static IEnumerable<string> GetGeneratedMeshFiles(IFullContext context, IEnumerable<DataReference> upstreamGeneratedMeshes, string systemId)
		{
			var ret = new Set<string>();
			var activeWorkingDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
			var doNotOverridePaths = new List<string>();
			foreach (DataReference dr in upstreamGeneratedMeshes)
			{
				var sourceTransferFilesDir = Path.Combine(activeWorkingDir, dr.Container.Name);
				var nVersion = DataModelHelper.GetProperty<int>(context, dr, "VersionNumber");
				// Version 2 meshes keep their file under "Mechdb"; any other version number is
				// read from "PMDBFile".
				if (nVersion == 2)
				{
					DataReference mechdbReference = DataModelHelper.GetProperty<DataReference>(context, dr, "Mechdb");
					if (mechdbReference == null)
					{
						continue;
					}

					var sourceFile = DataModelHelper.GetProperty<string>(context, mechdbReference, "Location");
					var targetFile = BuildUniqueFileNameToCopy(sourceTransferFilesDir, sourceFile, doNotOverridePaths);
					ret.Add(targetFile);
				}
				else
				{
					DataReference pmdbFileReference = DataModelHelper.GetProperty<DataReference>(context, dr, "PMDBFile");
					if (pmdbFileReference == null)
					{
						continue;
					}

					var sourceFile = DataModelHelper.GetProperty<string>(context, pmdbFileReference, "Location");
					var targetFile = BuildUniqueFileNameToCopy(sourceTransferFilesDir, sourceFile, doNotOverridePaths);
					ret.Add(targetFile);
				}

			}
			return ret;
		}

		/// <summary>
		/// Updates ModelMeshComponent's source ids for set of sources
		/// </summary>
		/// <param name="context">Command Context.</param>
		/// <param name="modelContainerRef">Model Container.</param>
		/// <param name="sources"> Set of sources to be updated, if null then all sources are updated </param>
		/// <returns>True, if successful in updating all data sources names and ids</returns>
		public static bool UpdateModelAssemblyDataSourcesIds(IProtectedContext context, DataContainerReference modelContainerRef, List<DataContainerReference> sources = null)
		{
			// Without a schematic view the cell id stays empty, but names and tags are still sent.
			View view = CellUIDisplayHelper.PSView;
			List<DataContainerReference> dataProviders = GetModelAssemblyDataProviders(modelContainerRef);
			if (dataProviders != null && dataProviders.Count > 0)
			{
				var objectRenamingType = GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing.BasedOnUserInput;

				var generalMeshAssemblyProperty = ListOperations.TryFirst(context.GetDataReferencesByType(modelContainerRef, "GeneralMeshAssemblyProperties"));
				if (generalMeshAssemblyProperty != null)
				{
					objectRenamingType = DataModelHelper.GetProperty<GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing>(context, generalMeshAssemblyProperty, "ObjectRenaming");
				}

				// Prepare data source name and source ids dictionary to update cells
				Dictionary<string, string[]> idsNamesDict = new Dictionary<string, string[]>();
				foreach (DataContainerReference dp in dataProviders)
				{
					// A null sources list means every data provider is updated.
					if (sources != null && !sources.Contains(dp))
						continue;

					// Only consider unique data providers as more than one new reference and imports can have same data prvider
					if (!idsNamesDict.ContainsKey(dp.Name))
					{
						string dataProviderCellId = string.Empty;
						if (view != null)
						{
							dataProviderCellId = UIHelpers.GetIdForContainer(view, dp);
						}

						string userSpecifiedTag = string.Empty;
						// Tags are only read when renaming follows user input; otherwise an empty
						// tag is sent.
						if (objectRenamingType == GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing.BasedOnUserInput)
						{
							var importOptions = ProjectHierarchyHelpers.GetMeshImportOptionsBySource(context, modelContainerRef, dp);
							if (importOptions != null)
							{
								userSpecifiedTag = DataModelHelper.GetProperty<string>(context, importOptions, "UserSpecifiedTag");
							}
						}

						var dpDisplayName = ProjectHierarchyHelpers.GetSystemDisplayNameForContainer(context, dp);
						// The array order is cell id, display name, user tag, which the display
						// helper receives as built here.
						idsNamesDict.Add(dp.Name, new string[] { dataProviderCellId, dpDisplayName, userSpecifiedTag });
					}
				}
				// With no data providers nothing is updated and the method reports success.
				return CellUIDisplayHelper.UpdateModelAssemblyDataCellIdsInWB1(context, modelContainerRef, idsNamesDict, objectRenamingType);
			}

			return true;
		}

		/// <summary>
		/// Initializes user specified tags (for untagged import objects)
		/// with respective source system names.
		/// </summary>
		/// <param name="context">Command Context</param>
		/// <param name="importOptions">Import Options</param>
		public static void InitializeUserSpecifiedTagsIfNeeded(IFullContext context, List<DataReference> importOptions)
		{
			// The first import option's container is used to find the assembly properties, so all
			// options are expected to share one container.
			if (importOptions.Count <= 0)
				return;

			var generalMeshAssemblyProperty = ListOperations.TryFirst(context.GetDataReferencesByType(importOptions[0].Container, "GeneralMeshAssemblyProperties"));
			if (generalMeshAssemblyProperty == null)
				return;
			var objectRenamingType = DataModelHelper.GetProperty<GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing>(context, generalMeshAssemblyProperty, "ObjectRenaming");
			if (objectRenamingType != GeneralMeshAssemblyProperties.ObjectRenamingTypeInMeshing.BasedOnUserInput)
				return;

			foreach (var importOption in importOptions)
			{
				if (importOption != null && DataModelHelper.GetProperty<string>(context, importOption, "UserSpecifiedTag") == null)
				{
					var source = DataModelHelper.GetProperty<DataReference>(context, importOption, "Source");
					// Like the overload below, this only fills a null tag.
					DataModelHelper.SetProperty<string>(context, importOption, "UserSpecifiedTag", ProjectHierarchyHelpers.GetSystemDisplayNameForContainer(context, source.Container));
				}
			}
		}

		/// <summary>
		/// Initializes user specified tags (for untagged import objects)
		/// with respective source system names for a set of sources.
		/// </summary>
		/// <param name="context">Command Context.</param>
		/// <param name="modelContainerRef">Model Container.</param>
		/// <param name="sources">Set of sources</param>
		public static void InitializeUserSpecifiedTagsIfNeeded(IFullContext context, DataContainerReference modelContainerRef, List<DataContainerReference> sources)
		{
			List<DataContainerReference> dataProviders = GetModelAssemblyDataProviders(modelContainerRef);
			if (dataProviders == null)
				return;

			foreach (DataContainerReference dp in dataProviders)
			{
				if (sources != null && !sources.Contains(dp))
					continue;

				var importOptions = ProjectHierarchyHelpers.GetMeshImportOptionsBySource(context, modelContainerRef, dp);
				if (importOptions != null)
				{
					var userSpecifiedTag = DataModelHelper.GetProperty<string>(context, importOptions, "UserSpecifiedTag");
					// Only a null tag is replaced; an empty string counts as a tag the user set.
					if (userSpecifiedTag == null)
					{
						DataModelHelper.SetProperty<string>(context, importOptions, "UserSpecifiedTag", ProjectHierarchyHelpers.GetSystemDisplayNameForContainer(context, dp));
					}
				}
			}
		}

		public static List<DataContainerReference> GetModelAssemblyDataProviders(DataContainerReference modelContainerRef)
		{
			var meshingDataTransferTypes = new List<string>
										   {
											   "MeshingGeneratedMeshOutputProvider"
										   };
			return GetSourcesOfTypes(modelContainerRef, meshingDataTransferTypes);
		}

		static List<DataContainerReference> GetSourcesOfTypes(DataContainerReference dcr, IEnumerable<string> transferTypes)
		{
			var sources = new List<DataContainerReference>();
			// A null result from the query gives an empty list rather than null.
			var sourceDict = GetSourcesForContainerQuery.InvokeAndWait(dcr);
			if (sourceDict == null)
				return sources;

			// Sources are appended in transfer-type order and are not deduplicated.
			foreach (var currentType in transferTypes)
			{
				List<DataContainerReference> currentSources;
				if (sourceDict.TryGetValue(currentType, out currentSources) && currentSources != null)
				{
					sources.AddRange(currentSources);
				}
			}
			return sources;
		}

		internal static string GetTransferFilesDirectory(IQueryContext context, string systemId, DataContainerReference upstreamContainer)
		{
			var activeWorkingDir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
			return Path.Combine(activeWorkingDir, upstreamContainer.Name);
		}
	}
}
