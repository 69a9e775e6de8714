using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core.DataModel.Parameters;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.AssemblyMeshing;

namespace Melmedex.Meshing.Core.Commands
{
	/// <summary>
	/// Implements ResetModelCmd command of ProjectSchematic.
	/// </summary>
	[Command("ResetModel", Exposure = ExposureLevel.Public, Namespace = "Meshing")]
	public class ResetModel : CommandHelper
	{
		/// <summary>
		/// Data container.
		/// </summary>
		[Parameter()]
		public DataContainerReference Container;

		/// <summary>
		/// Executes command functionality.
		/// </summary>
		/// <param name="context"></param>
		public override void ExecuteCommand(IFullContext context)
		{
			// Handle imported mesh case.
			if (Addin.IsItAnImportedMesh(Container, context))
			{
				// Imported meshes follow their own reset path, and none of the steps below run for
				// them.
				Addin.ResetImportedMesh(context, Container);
				return;
			}

			var helper = new DataSourceHelper(context);

			// Get source model container.
			var modelContainer = helper.GetSourceContainer(Container, "Melmedex.Meshing.Core.Addin:SimulationModel");

			if (modelContainer == null)
			{
				// Failing here happens before anything is backed up or deleted, so the project is
				// left untouched.
				throw new InvalidOperationException(Message.Format("Cannot find model container for {0}", Container.Name));
			}

			// Reset all transform properties in this container.
			ResetTransformProperties(context);
			// Transform and mesh properties are reset before the early returns below, so they are
			// reset even when no model exists yet.
			ResetMeshProperties(context);
			// Get properties reference.
			var meshingProperties = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, modelContainer, "MechanicalModel"));
			// With no MechanicalModel reference there are no files to back up or unregister, so
			// the command ends after resetting properties.
			if (meshingProperties == null)
			{
				return;
			}

			var modelId = DataModelHelper.GetProperty<int>(context, meshingProperties, "ModelId");
			// A ModelId of -1 is treated as a model that was never created, so the file and
			// database cleanup is skipped; the property resets above have already run.
			if(modelId == -1)
			{
				return;
			}

			// collect data containers
			var cleanedSetupContainers = new List<DataContainerReference>();
			var cleanedSolutionContainers = new List<DataContainerReference>();
			var cleanedResultContainers = new List<DataContainerReference>();

			// Backup all the files in the database folders and in the addin.
			var backupHelper = new BackupCopyHelper(context, Container, null);
			// Backups are taken before anything is unregistered or deleted, so the files still
			// exist at the moment they are copied.
			backupHelper.BackupMechanicalDatabaseFiles();
			// Add-in files are backed up with the database files so both can be restored together.
			backupHelper.BackupAddinFiles();

			// Record the folders so we can clean them up later.
			var allDirectoriesInDatabase = backupHelper.GetDescendantDirectoriesOfMechanicalDatabaseDirectory();

			// 2. Cleanup cached mesh files, and unregister.
			CleanupAndUnregisterFiles(context, cleanedSetupContainers, cleanedSolutionContainers, cleanedResultContainers);

			// Close any simulation connection.
			// We need to do this while the old connection is still alive.
			// No matter that we're going to destroy this in a few lines.
			var simulationConnection = helper.GetEntity(modelContainer, "SimulationConnection");
			if (simulationConnection != null)
			{
				// The connection object is looked up before the editor is closed because closing
				// has to happen while the old connection is still alive, even though the database
				// is deleted a few lines later.
				Addin.GetSimulationConnectionObject(context, simulationConnection);
				ExternalProcessHandlers.CloseSimulationEditor(context, modelContainer);
			}
			
			// 1. Invalidate files which were passed to the remote harness (for both upstream and downstream).
			DestroyPersistentFileRefs(context, meshingProperties);

			// Delete the database files (and folders).
			foreach (var directoryToClean in allDirectoriesInDatabase)
			{
				// Each directory is deleted on its own inside try, so a locked or already removed
				// folder is skipped and the rest of the list is still processed.
				try
				{
					bool deleted = default(bool);
					// DeleteFilesRecursively goes through the project's file handling first; only
					// when it reports false is the directory removed straight from disk, so
					// registered files get the project-aware path before any raw delete.
					deleted = DeletingContainer.DeleteFilesRecursively(context, directoryToClean);
					if (!(deleted))
					{
						Directory.Delete(directoryToClean, true);
					}
				}
				catch (Exception)
				{
					// discard this exception and proceed to the next directory to delete.
				}
			}

			// 6. Destroy old system directories.
			DestroySystemDirectories(context, cleanedSetupContainers);

			// Reset Data for all the necessary containers.
			ResetAllContainerData(context, helper);

			// Forget all created data.
			ForgetAllOutputGenerateTimes(context, cleanedSetupContainers, cleanedSolutionContainers, cleanedResultContainers);
		}

		/// <summary>
		/// Tidy up the addin state.
		/// </summary>
		/// <param name="cleanedSetupContainers"></param>
		/// <param name="cleanedSolutionContainers"></param>
		/// <param name="cleanedResultContainers"></param>
		/// <param name="context"></param>
		private void CleanupAndUnregisterFiles(IFullContext context, List<DataContainerReference> cleanedSetupContainers, List<DataContainerReference> cleanedSolutionContainers, List<DataContainerReference> cleanedResultContainers)
		{
			// need to reset the output provider.
			var container = (DataObjectContainer) context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey);
			// No container object means there is no cached output to clear, so unregistering is
			// skipped.
			if (container == null)
			{
				return;
			}
			// Can't clean up the system before we unregister the cached meshing and rezoning files.

			// Clean up cached mesh file.
			var meshingOutputProvider = Addin.GetDataObject<MeshingGeneratedMeshOutputProvider>(container);
			// The same clearing call is used for both output providers, so cached mesh files and
			// rezoning files are unregistered the same way.
			Addin.ClearModelAssemblyFiles(context, container, meshingOutputProvider);

			// Clean up source and out put mesh from Rezoning file 
			var aqwaOutputProvider = Addin.GetDataObject<GeneratedMeshOutputForAQWAModelProvider>(container);
			Addin.ClearModelAssemblyFiles(context, container, aqwaOutputProvider);

			// Mesh data is cleared only after both providers' files are unregistered.
			Addin.ClearMeshData(container,context);
		}

		/// <summary>
		/// Deletes the (possibly cached) system folder for this data container.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="cleanedSetupContainers"></param>
		private static void DestroySystemDirectories(IFullContext context, List<DataContainerReference> cleanedSetupContainers)
		{
			// The setup container contains the downstream refs.
			foreach (var setupContainer in cleanedSetupContainers)
			{
				// Destroy all directories cached for this mesh. This ensures caching is cleared.
				var systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, setupContainer);
				var dirPath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
				// Checking existence first means a system that never wrote this directory is
				// skipped without error.
				if (Directory.Exists(dirPath))
				{
					// The whole MECH add-in directory for the system is removed recursively, which
					// clears any cached content for that mesh.
					Directory.Delete(dirPath, true);
				}
			}
		}

		/// <summary>
		/// Destroy any reference to a file in the internal data model.
		/// No effort must be paid to update the external caches though - that happens elsewhere.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="modelRef"></param>
		private static void DestroyPersistentFileRefs(IFullContext context, DataReference modelRef)
		{
			// kill the refs
			var file = DataModelHelper.GetProperty<DataReference>(context, modelRef, "File");
			if (file != null)
			{
				// The reference is unregistered first and then cleared, so the property never
				// points at a file the project no longer tracks.
				UnregisterFileCommand.InvokeAndWait(context, file, true, true);
				DataModelHelper.SetProperty<DataReference>(context, modelRef, "File", null);
			}

			var meshFile = DataModelHelper.GetProperty<DataReference>(context, modelRef, "MeshFile");
			if (meshFile != null)
			{
				UnregisterFileCommand.InvokeAndWait(context, meshFile, true, true);
				DataModelHelper.SetProperty<DataReference>(context, modelRef, "MeshFile", null);
			}

			var edaFile = DataModelHelper.GetProperty<DataReference>(context, modelRef, "EdaFile");
			if (edaFile != null)
			{
				UnregisterFileCommand.InvokeAndWait(context, edaFile, true, true);
				DataModelHelper.SetProperty<DataReference>(context, modelRef, "EdaFile", null);
			}

			// kill the generated xml caches
			ModelSourceHelper.CleanCachedSources(context, modelRef.Container);
		}

		/// <summary>
		/// Forgets the data transfer flage between this and the connected data containers for all upstream data containers, 
		/// meaning that the next generation of GenerateOutputCmd will gather new data from the upstream 
		/// data containers and transfer them to this one.
		/// </summary>
		/// <param name="context">IFullContext</param>
		/// <param name="cleanedSetupContainers"></param>
		/// <param name="cleanedSolutionContainers"></param>
		/// <param name="cleanedResultContainers"></param>
		private void ForgetAllOutputGenerateTimes(IFullContext context, List<DataContainerReference> cleanedSetupContainers, List<DataContainerReference> cleanedSolutionContainers, List<DataContainerReference> cleanedResultContainers)
		{
			// The command's own container is forgotten first, then every collected setup, solution
			// and result container; with empty lists only the own container is affected.
			Forget(context, Container);

			foreach (var setupCell in cleanedSetupContainers)
			{
				Forget(context, setupCell);
			}
			foreach (var solutionCell in cleanedSolutionContainers)
			{
				Forget(context, solutionCell);
			}
			foreach (var resultCell in cleanedResultContainers)
			{
				Forget(context, resultCell);
			}
		}

		private void Forget(IFullContext context, DataContainerReference container)
		{
			SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);
			foreach (var sourceType in sources)
			{
				foreach (var source in sourceType.Value)
				{
					// Forgetting the generation time for each source makes the next output
					// generation transfer that source's data again instead of reusing it.
					context.Project.ForgetOutputsGeneratedTimeForContainer(container, source);
				}
			}
		}

		/// <summary>
		/// resets model data
		/// </summary>
		/// <param name="context"> full command context </param>
		private void ResetModelData(IFullContext context)
		{
			HandleReset(Container, context);
			//	And clear the PS UI
			StateHelper.SignalOutputsGeneratedOnInternalTypes(context, Container);
		}

		/// <summary>
		///  Resets the resettable data objects of a specified data container and deletes the others,
		///  except the mesh output providers and the import options.
		/// </summary>
		/// <param name="containerRef">DataContainerReferencing</param>
		/// <param name="context">Full context</param>
		private static void HandleReset(DataContainerReference containerRef, IFullContext context)
		{
			// Something horrible has gone wrong!
			if (containerRef == null)
			{
				return;
			}

			var container = (DataObjectContainer) context.Project.GetContainerObject(containerRef, MeshingStringConstants.szMagicKey);
			if (container == null) // maybe the setup for this cell isn't set up yet.
			{
				return;
			}

			// List of objects to delete...
			var dataObjects = container.GetAllDataObjects();
			var toBeDeleted = new ArrayList();
			IResettable resettable = null;
			foreach (var dataObj in dataObjects)
			{
				// Mesh output providers and import options are kept as they are; their cached
				// files are cleared separately and import options are reset by
				// ResetTransformProperties.
				if (!(dataObj is MeshingGeneratedMeshOutputProvider)
				    && !(dataObj is MeshingImportOptions)
                    && !(dataObj is GeneratedMeshOutputForAQWAModelProvider)
                   )
				{
					// Objects that can reset themselves keep their identity and are reset in
					// place; anything else is queued and deleted afterwards.
					resettable = dataObj as IResettable;
					if (resettable != null)
					{
						// The write lock is taken per object, so other callers may get in between
						// two resets.
						using (context.ContainerWriteLock(containerRef))
						{
							resettable.Reset();
						}
					}
					else
					{
						toBeDeleted.Add(dataObj);
					}
				}
			}

			// Deletion runs after the enumeration ends, so the collection being walked is never
			// changed during the loop.
			using (context.ContainerWriteLock(containerRef))
			{
				// delete stuff.
				foreach (DataObject obj in toBeDeleted)
				{
					container.DeleteDataObject(obj);
				}
			}
		}

		/// <summary>
		/// Resets container data, removes parameters
		/// </summary>
		/// <param name="context"> full command context </param>
		/// <param name="helper"> source helper </param>
		private void ResetAllContainerData(IFullContext context, DataSourceHelper helper)
		{
			ResetParameterData(context);
			// Parameters are removed before the model data is reset, while the
			// DynamicParameterObject instances that identify them still exist.
			ResetModelData(context);
		}

		/// <summary>
		/// Resets model's parameters
		/// </summary>
		/// <param name="context"> full command context </param>
		private void ResetParameterData(IFullContext context)
		{
			var systemCell = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
			var simConnRef = Addin.GetSimulationConnectionReference(context, systemCell, Container);

			// Load the meshing parameters.
			var container = (DataObjectContainer) context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey);
			if (container == null) // maybe the setup for this cell isn't set up yet.
			{
				return;
			}

			var dataObjects = container.GetAllDataObjects();
			foreach (var dataObj in dataObjects)
			{
				// RemoveParametersForContainer works on the whole container, so it runs once for
				// each DynamicParameterObject found.
				if (dataObj is DynamicParameterObject)
				{
					// Remove its parameters.
					ParameterHelper.RemoveParametersForContainer(context, Container, simConnRef);
				}
			}
		}

		/// <summary>
		/// resets cell data
		/// </summary>
		/// <param name="context"> full command context </param>
		/// <param name="helper"> source helper </param>
		/// <param name="containerType"> container type </param>
		private void ResetData(IFullContext context, DataSourceHelper helper, string containerType)
		{
			var cellContainers = context.Project.GetContainersByType(containerType);
			foreach (var cell in cellContainers)
			{
				// This is a downstream cell referencing our data container.
				var downStreamCell = helper.GetDownStreamCellReferencingUpStreamContainer(Container, cell);
				// Only containers that reference this container as upstream are reset; unrelated
				// containers of the same type are left alone.
				if (downStreamCell != null)
				{
					HandleReset(cell, context);
					StateHelper.SignalOutputsGeneratedOnInternalTypes(context, cell);
				}
			}
		}

		/// <summary>
		/// Method for custom arguments validation.
		/// </summary>
		/// <param name="context">Full context.</param>
		public override void ValidateArguments(IFullContext context)
		{
			string modelContainerType = context.Project.GetContainerType(Container);
			// The type must match exactly; a null type from GetContainerType would throw here
			// instead of failing the check.
			if (!modelContainerType.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
			{
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
			}
		}

		/// <summary>
		/// Reset transform properties.
		/// </summary>
		/// <param name="context">Full context. Used to get the data object container.</param>
		private void ResetTransformProperties(IFullContext context)
		{
			var container = context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey) as DataObjectContainer;
			if (container == null) // maybe the setup for this cell isn't set up yet.
			{
				return;
			}

			var dataObjects = container.GetAllDataObjects();
			foreach (var dataObj in dataObjects)
			{
				if (dataObj is MeshingImportOptions)
				{
					var meshImportOptions = dataObj as MeshingImportOptions;
					var ownedDynamicProperties = ParameterHelper.FindPropertyParameters(context, Container, dataObj.GetDataReference());
					if (ownedDynamicProperties.Count > 0)
					{
						using (context.ContainerWriteLock(Container))
						{
							// When the import options own parameterised properties, the list of
							// those properties is passed to the reset; with none, the plain reset
							// is used.
							meshImportOptions.Reset(ownedDynamicProperties);
						}
					}
					else
					{
						var resettable = dataObj as IResettable;
						using (context.ContainerWriteLock(Container))
						{
							resettable.Reset();
						}
					}
				}
			}
		}

		/// <summary>
		/// Reset mesh properties.
		/// </summary>
		/// <param name="context">Full context. Used to get the data object container.</param>
		private void ResetMeshProperties(IFullContext context)
		{
			var container = context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey) as DataObjectContainer;
			if (container == null) // maybe the setup for this cell isn't set up yet.
			{
				return;
			}

			var dataObjects = container.GetAllDataObjects();
			foreach (var dataObj in dataObjects)
			{
				if (dataObj is MeshProperties)
				{
					var resettable = dataObj as IResettable;
					using (context.ContainerWriteLock(Container))
					{
						resettable.Reset();
					}
				}
			}
		}
	}
}
