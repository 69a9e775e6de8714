/*
 * Post-migration step for the 17.0 model. When the persisted project version is older than the
 * handler's model version, it sets KeepLatestSolutionOnly and CacheSolutionData to false on the
 * CFXSolutionSource of every CFX solution container. The constructor fixes the scope to FILE and
 * sets the framework and model version tags itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Queries;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.Utilities;

namespace Melmedex.CFX.CFXCore.Migration
{
	public class CFXSolutionMigrationHandler170 : Melmedex.Core.Persistence.Migration.MigrationHandlerBase, Melmedex.Addins.Infrastructure.Interfaces.IPostMigrationStep
	{
        public CFXSolutionMigrationHandler170(string name, string description)
            : base(name, description, PersistenceScope.FILE)
		{
			TargetFrameworkVersion = new Version(17, 0, 184, 0);

			TargetPersistableModelVersion = new Version(17, 0, 1, 0);
		}
		
		void Melmedex.Addins.Infrastructure.Interfaces.IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
		{
			// Reads the version recorded in the project file and parses it as an integer; text
			// that is not a number makes int.Parse throw.
			int fileVersion = int.Parse(GetPersistedProjectVersionCommand.InvokeAndWait(context.Project.FileManager.GetProjectFilePath()));
			int dbVersion = int.Parse(string.Format("{0}{1}",TargetPersistableModelVersion.Major,TargetPersistableModelVersion.Minor));
		 
			if (fileVersion < dbVersion)
			{
				List<DataContainerReference> dataContainerStack = new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer"));
				foreach (var dataContainerReference in dataContainerStack)
				{
					DataObjectContainer cfxSolutionContainerObject = context.Project.GetContainerObject(dataContainerReference, containerKey) as DataObjectContainer;
					// Takes the first data object of the container and casts it to
					// CFXSolutionSource. A different first object yields null.
					CFXSolutionSource cfxSolutionSolutionSource = ListOperations.First(cfxSolutionContainerObject.GetAllDataObjects()) as CFXSolutionSource;
					// The properties are set while the container's write lock is held, one
					// container at a time.
					using (context.CommandContext.ContainerWriteLock(dataContainerReference))
					{
						context.Project.SetProperty(cfxSolutionSolutionSource.GetDataReference(), "KeepLatestSolutionOnly", false);
						context.Project.SetProperty(cfxSolutionSolutionSource.GetDataReference(), "CacheSolutionData", false);
					}
				}

			}
		}
	}
}
