/*
 * Post-migration step that, for saved projects older than the handler's target model version,
 * brings each live AqwaModel container's database and mesh files under that container. If either
 * file reference is missing, it scans the container's "AQW" add-in directory and registers
 * matching files. Each present file is then renamed to the container's system ID plus ".aqdb" or
 * ".aqdb.mesh" and associated with the container. All of this runs under the container's write
 * lock.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.AQWA.Commands;
using Melmedex.AQWA.DataModel;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.ProjectSchematic.Queries;
using System;
using System.IO;
using System.Linq;

namespace Melmedex.AQWA.Core.Migration
{
	public class MigrationHandler1300 : MigrationHandlerBase, IPostMigrationStep
	{
		/// <summary>
		/// Scope is always Project; target versions are set afterwards through the inherited
		/// properties, as AQWAAddinMigrator does.
		/// </summary>
		public MigrationHandler1300(string handlerName, string description) : base("Melmedex.AQWA.CoreAddin:" + handlerName, description, PersistenceScope.Project)
		{
		}

		void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
		{
			// A project with no project file is left untouched.
			bool hasProjectFile = context.Project.FileManager.GetProjectFile() != null;
			// The test is strict, so a project already at the target model version is skipped.
			if (hasProjectFile && persistableAddin.PersistedVersion < base.TargetPersistableModelVersion)
			{
				DataContainerReference[] modelContainers = context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel").ToArray<DataContainerReference>();
				for (int i = 0; i < modelContainers.Length; i++)
				{
					DataContainerReference reference = modelContainers[i];
					if (reference.IsAlive)
					{
						using (context.CommandContext.ContainerWriteLock(reference))
						{
							DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(reference, AQWACommandsStringConstants.MagicKey);
							// First throws if the container holds no ModelDataObject.
							ModelDataObject modelDataObject = container.GetDataObjectsByType<ModelDataObject>().First<ModelDataObject>();
							// References that already exist are kept; the scan only fills the
							// missing ones.
							if (modelDataObject.FileReference == null || modelDataObject.FileReferenceMesh == null)
							{
								string uniqueSystemDirectoryNameForContainer = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context.CommandContext, reference);
								string activeAddinDirectoryPath = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueSystemDirectoryNameForContainer, "AQW");
								DirectoryInfo directoryInfo = new DirectoryInfo(activeAddinDirectoryPath);
								// GetFiles lists only the top level of the directory, and each
								// branch checks for null, so the first matching file registered
								// wins: with a.aqdb and b.aqdb present, only whichever is
								// enumerated first is used.
								foreach (FileInfo fileInfo in directoryInfo.GetFiles())
								{
									// The extension test ignores case, so ".AQDB" is matched
									// too; a name ending ".aqdb.mesh" has extension ".mesh"
									// and never matches here.
									if (string.Equals(fileInfo.Extension, ".aqdb", StringComparison.OrdinalIgnoreCase) && modelDataObject.FileReference == null)
									{
										DataReference databaseFileReference = RegisterFileCommand.InvokeAndWait(context.CommandContext, fileInfo.FullName, null, null);
										modelDataObject.FileReference = databaseFileReference;
									}
									if (fileInfo.Name.EndsWith(".aqdb.mesh", StringComparison.OrdinalIgnoreCase) && modelDataObject.FileReferenceMesh == null)
									{
										DataReference meshFileReference = RegisterFileCommand.InvokeAndWait(context.CommandContext, fileInfo.FullName, null, null);
										modelDataObject.FileReferenceMesh = meshFileReference;
									}
								}
							}
							// For a system ID of SYS the files become SYS.aqdb and SYS.aqdb.mesh;
							// each rename runs before the file is associated with the container.
							string systemIDForContainer = CoreAddin.GetSystemIDForContainer(context.CommandContext, reference);
							if (modelDataObject.FileReference != null)
							{
								RenameFileCommand.InvokeAndWait(context.CommandContext, modelDataObject.FileReference, null, systemIDForContainer + ".aqdb", new bool?(true));
								AssociateFileWithContainerCommand.InvokeAndWait(context.CommandContext, modelDataObject.FileReference, reference);
							}
							if (modelDataObject.FileReferenceMesh != null)
							{
								RenameFileCommand.InvokeAndWait(context.CommandContext, modelDataObject.FileReferenceMesh, null, systemIDForContainer + ".aqdb.mesh", new bool?(true));
								AssociateFileWithContainerCommand.InvokeAndWait(context.CommandContext, modelDataObject.FileReferenceMesh, reference);
							}
						}
					}
				}
			}
		}
	}
}
