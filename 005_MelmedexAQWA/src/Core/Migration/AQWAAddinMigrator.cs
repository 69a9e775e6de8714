/*
 * Registers the AQWA add-in's persistence migrations with the load context's migration manager.
 * They are a project-scope handler that moves database files, a type-spec rewrite for four AQWA
 * container types, a global rename of "Hydrodynamic Time Response" to "Hydrodynamic Response", and
 * two property-value rewrites of that same text in AqwaSetup and AqwaModel containers. Each
 * handler is given its own target model and framework versions.
 */
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.AQWA.DataModel;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using System;
using Melmedex.Core.Commands.Standard;
namespace Melmedex.AQWA.Core.Migration
{
	public class AQWAAddinMigrator : AddinMigratorBase
	{
		internal AQWAAddinMigrator()
		{
		}
		public override void RegisterMigrationHandlers(AddinLoadContext context)
		{
			// The query runs and is waited on before any handler is registered; its return value
			// is not kept.
			GetFrameworkBuildVersionQuery.InvokeAndWait(context.CommandManager.RootContext);
			// The handler name gets the "Melmedex.AQWA.CoreAddin:" prefix from its constructor, so
			// the registered name differs from the string passed here.
			MigrationHandler1300 databaseMoveHandler = new MigrationHandler1300("13.0.0.0", "Move AQWA database files to the global directory")
			{
				TargetFrameworkVersion = new Version(13, 0, 112, 0),
				TargetPersistableModelVersion = new Version(13, 0)
			};
			context.MigrationManager.RegisterMigrationHandler(databaseMoveHandler);
			// Only this handler is also added to the inherited MigrationHandlers list; the others
			// are registered with the manager alone.
			MigrationHandlers.Add(databaseMoveHandler);
			// Through the handler's constructor the two versions become
			// TargetPersistableModelVersion 13.0.1 and TargetFrameworkVersion 13.0.189.0.
			context.MigrationManager.RegisterMigrationHandler(new ParameterAccessAndTypeMigrationHandler(Owned.By<CoreAddin>("ParameterAccessAndTypeMigration"), PersistenceScope.Project, ListOperations.Create(new string[]
			{
				"Melmedex.AQWA.CoreAddin:AqwaModel",
				"Melmedex.AQWA.CoreAddin:AqwaSetup",
				"Melmedex.AQWA.CoreAddin:AqwaSolution",
				"Melmedex.AQWA.CoreAddin:AqwaResults"
			}), new Version(13, 0, 1), new Version(13, 0, 189, 0)));
			HydrodynamicResponseMigrator hydrodynamicResponseMigrator = new HydrodynamicResponseMigrator(Owned.By<CoreAddin>("HydrodynamicTimeResponseToHydrodynamicResponseMigrator"), "Rename Hydrodynamic Time Response To Hydrodynamic Response", PersistenceScope.Global, new Version(16, 0, 0, 0), new Version(16, 0, 211, 0));
			context.MigrationManager.RegisterMigrationHandler(hydrodynamicResponseMigrator);
			// Given the AqwaSetup container type and the strings "ResultType", "Hydrodynamic Time
			// Response" and "Hydrodynamic Response", with the same 16.0 version pair as the global
			// rename.
			EntityPropertyValueMigrationHandler analysisTypeHandler = new EntityPropertyValueMigrationHandler(Owned.By<CoreAddin>("ChangeAnalysisTypeToHydrodynamicResponse"), PersistenceScope.Project, ListOperations.Create(new string[]
			{
				"Melmedex.AQWA.CoreAddin:AqwaSetup"
			}), "AqwaSetup", null, "ResultType", "Hydrodynamic Time Response", "Hydrodynamic Response")
			{
				TargetFrameworkVersion = new Version(16, 0, 211, 0),
				TargetPersistableModelVersion = new Version(16, 0, 0, 0)
			};
			context.MigrationManager.RegisterMigrationHandler(analysisTypeHandler);
			// Same pattern as the handler above, for the "ProjectName" value of AqwaModel
			// containers.
			EntityPropertyValueMigrationHandler projectNameHandler = new EntityPropertyValueMigrationHandler(Owned.By<CoreAddin>("ChangeProjectNameToHydrodynamicResponse"), PersistenceScope.Project, ListOperations.Create(new string[]
			{
				"Melmedex.AQWA.CoreAddin:AqwaModel"
			}), "AqwaModel", null, "ProjectName", "Hydrodynamic Time Response", "Hydrodynamic Response")
			{
				TargetFrameworkVersion = new Version(16, 0, 211, 0),
				TargetPersistableModelVersion = new Version(16, 0, 0, 0)
			};
			context.MigrationManager.RegisterMigrationHandler(projectNameHandler);
		}
	}
}
