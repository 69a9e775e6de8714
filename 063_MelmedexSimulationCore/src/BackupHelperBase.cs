/*
 * Gathers, for one data container, the paths that backup helpers act on: the add-in work directory
 * of its system, the database file of its first "MechanicalModel" data reference, that model's
 * mesh file, its model-assembly directory and the directory named after the database file. Derived
 * classes implement BackupAddinFiles, BackupContactToolFiles and BackupFiles, and they reach the
 * context and the contact-tool directory name through protected properties that are fixed in the
 * constructor. The class also moves a whole directory tree to backup, and it lists the file names
 * registered by mesh files so that a derived class can keep them out of a move.
 */
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core
{
	internal abstract class BackupHelperBase
	{
		/// <summary>
		/// These three fields are assigned only in the constructor and have no setters, so a helper
		/// always works against one context and one container.
		/// </summary>
		private IFullContext _context;
		private DataContainerReference _container;
		private string _contactToolDirectoryName;

		protected BackupHelperBase(IFullContext context, DataContainerReference container, string contactToolDirectoryName)
		{
			_context = context;
			_container = container;
			_contactToolDirectoryName = contactToolDirectoryName;
		}

		/// <summary>
		/// Returns the active add-in directory for the "MECH" key under the container's system. It
		/// returns null when no system id is found, and also when the lookup throws.
		/// </summary>
		protected string GetDirectoryToBackup()
		{
		    _context.Project.GetContainerType(_container);
		    string systemId = TryGetSystemIDForContainer(_context, _container);
		    if (!string.IsNullOrEmpty(systemId))
		    {
		        return _context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
		    }

			return null;
		}

		/// <summary>
		/// Uses the first "MechanicalModel" data reference of the container and returns null when
		/// TryFirst yields none.
		/// </summary>
		protected string GetMechanicalDatabaseFilename()
		{
            DataReference mechanicalModel = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_context, _container, "MechanicalModel"));

            if (mechanicalModel != null)
            {
                return Addin.GetSimFileName(_context, mechanicalModel, null);
            }

			return null;
		}

        /// <summary>
        /// Returns null when there is no model, but an empty string when the model has no MeshFile
        /// reference, so callers must test for both cases.
        /// </summary>
        protected string GetMechanicalMeshDatabaseFilename()
        {
            DataReference mechanicalModel = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_context, _container, "MechanicalModel"));

            if (mechanicalModel != null)
            {
                var meshFile = string.Empty; 
                var meshFileRef = DataModelHelper.GetProperty<DataReference>(_context, mechanicalModel, "MeshFile");
                if (meshFileRef != null)
                    meshFile= DataModelHelper.GetProperty<string>(_context, meshFileRef, "Location");
                return meshFile;
            }

            return null;
        }

		/// <summary>
		/// The system id comes from the model's own container, not from _container, and that id is
		/// then used to ask for the assembled-model directory.
		/// </summary>
		protected string GetModelAssemblyDirectory()
		{
			DataReference mechanicalModel = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(_context, _container, "MechanicalModel"));

			if (mechanicalModel != null)
			{
				var systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(Context, mechanicalModel.Container);
				
				var modelAssemblyDirectory = Addin.GetAssembledModelDirForSystemId(Context, systemId);

				return modelAssemblyDirectory;
			}

			return null;
		}

		/// <summary>
		/// Takes the database file's directory, adds the file name without its extension, then adds
		/// the child name. For example, X\m.db and "c" give X\m\c. With no database, Path.Combine
		/// receives null and throws, and the callers' catch blocks turn that into a warning.
		/// </summary>
		protected string GetChildOfMechanicalDatabaseSiblingDirectory(string siblingDirectoryName)
		{
			var mechanicalDatabase = GetMechanicalDatabaseFilename();
			var mechanicalDatabaseDirectory = Path.Combine(Path.GetDirectoryName(mechanicalDatabase), Path.GetFileNameWithoutExtension(mechanicalDatabase));
			return Path.Combine(mechanicalDatabaseDirectory, siblingDirectoryName);
		}

		/// <summary>
		/// Something mechanical produces named (via attaching it to the mechanical db)
		/// For Example, the contact tool is a sibling with the name, of the database with shortcut
		/// "_DAT"
		/// </summary>
		/// <returns></returns>
		public List<string> GetDescendantDirectoriesOfMechanicalDatabaseDirectory()
		{
			// The list holds the database-named directory first and then only its immediate
			// subdirectories, not deeper levels. It is empty when that directory does not exist.
			var mechanicalDatabase = GetMechanicalDatabaseFilename();
			var mechanicalDatabaseDirectory = Path.Combine(Path.GetDirectoryName(mechanicalDatabase), Path.GetFileNameWithoutExtension(mechanicalDatabase));

			var directories = new List<string>();

			if (Directory.Exists(mechanicalDatabaseDirectory))
			{
				directories.Add(mechanicalDatabaseDirectory);
				directories.AddRange(Directory.GetDirectories(mechanicalDatabaseDirectory));
			}

			return directories;
		}

		/// <summary>
		/// Goes from the container to its system, then to the system's simulation-model container,
		/// trying the Simulation add-in type first and then the Meshing type. It reads each
		/// "MechanicalMeshFile" in that container and returns an empty list when any step finds
		/// nothing.
		/// </summary>
		protected List<string> GetRegisteredMeshDataTransferFilesToSkip()
		{
			List<string> fileNames = new List<string>();
				
			if(_container != null)
			{
				var systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(_context, _container);
				if(systemRef != null)
				{
				    var dsContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", _context, systemRef);
				    if (dsContainer == null)
				    {
				       dsContainer = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Meshing.Core.Addin:SimulationModel", _context, systemRef);   
				    }
				    if(dsContainer != null)
				    {
				        var meshFiles = ProjectSchematicHelper.GetDataReferencesByType(_context, dsContainer, "MechanicalMeshFile");

						foreach(var meshFile in meshFiles)
						{
							var generalMesh = DataModelHelper.TryBind<GeneralMesh>(_context, meshFile);
							if(generalMesh != null)
							{
								// Only meshes that also implement IFileReferenceHolder contribute
								// names; other meshes are skipped.
								var registeredFileContainer = generalMesh as Melmedex.Simulation.Core.DataModel.IFileReferenceHolder;
								if(registeredFileContainer != null)
								{
									foreach (var fileReference in registeredFileContainer.GetFileReferences())
									{
									    if (fileReference == null)
									        continue;
                                        // Null references and empty locations are skipped. Names
                                        // are stored without their directory, so they match by
                                        // file name in any directory.
                                        var fileName = DataModelHelper.GetProperty<string>(_context, fileReference, "Location");
                                        if (!string.IsNullOrEmpty(fileName))
										    fileNames.Add(Path.GetFileName(fileName));
									}
								}

							}

						}

				    }
					
				}
			}
			
			return fileNames;
		}

		protected IFullContext Context
		{
			get { return _context; }
		}

		protected string ContactToolDirectoryName
		{
			get { return _contactToolDirectoryName; }
		}

		/// <summary>
		/// Moves each file to backup and then recurses into every subdirectory, so all files in the
		/// tree are moved while the directories stay in place. A missing directory does nothing.
		/// </summary>
		internal static void BackupDirectoryByMoving(IFullContext fullContext, string directoryToBackup)
		{
			if(!Directory.Exists(directoryToBackup))
			{
				return;
			}
			
			foreach (var file in Directory.GetFiles(directoryToBackup))
			{
				fullContext.Project.FileManager.MoveFileToBackup(file);
			}

			var subDirectories = Directory.GetDirectories(directoryToBackup);
			foreach (var subDirectory in subDirectories)
			{
				BackupDirectoryByMoving(fullContext, subDirectory);
			}


		}

		/// <summary>
		/// Any exception from the lookup is swallowed, so a failing lookup looks the same to
		/// callers as a container with no system.
		/// </summary>
		private static string TryGetSystemIDForContainer(IFullContext context,
			DataContainerReference container)
		{
			try
			{
				var systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, container);
				return systemId;
			}
			catch (System.Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// Each derived class decides whether files are copied or moved to backup.
		/// </summary>
		public abstract void BackupAddinFiles();
		public abstract void BackupContactToolFiles();

		public abstract void BackupFiles(List<string> filenames);
	}
}
