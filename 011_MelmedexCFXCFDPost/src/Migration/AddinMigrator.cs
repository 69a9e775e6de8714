#region using

using System;

using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;


#endregion

namespace Melmedex.CFX.CFDPost.Migration
{
    /// <summary>
    /// Defines migration logic to support changes that have been made to the state of a loaded project.
    /// </summary>
    internal class AddinMigrator
    {
        /// <summary>
        /// Register handlers that are required for migrating/upgrading CFD-Post project state from a previous version.
        /// </summary>
        /// <param name="context">Context that provides an <see cref="MigrationManager" /> with which to register the handlers.</param>
        internal static void RegisterMigrationHandlers(Melmedex.Core.Addins.AddinLoadContext context)
        {
            #region Rename Data entity named <CFDAnalysisImplementation> to <CFDResults>

            // Data Structures
            var handler1 =
                new MigrationHandlerForEntityTypeRename(
                    source: "Melmedex.CFX.CFDPost.CFDPostAddin:CFDResultsHandler.12.1.0.0",
                    description: "Migrate v120 CFDAnalysisImplementation entity name to v121 CFDResults",
                    scope: PersistenceScope.Resultfile,
                    appliesToModelClasses: new[] { "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer" },
                    oldEntityTypeName: "CFDAnalysisImplementation",
                    newEntityTypeName: "CFDResults")
                {
                    // Workbench minimum version to read this resultfile.
                    TargetFrameworkVersion = new Version(12, 1, 103, 0),
                    // Workbench minimum version to produce this resultfile.
                    TargetPersistableModelVersion = new Version(12, 1, 0, 0)
                };
            // Stored CFDAnalysisImplementation entities of CFDAnalysisContainer are renamed to
            // CFDResults. GetDataEntityQueryInfo.Execute matches only CFDResults, so entities
            // under the old name get no query until this rename has run.
            context.MigrationManager.RegisterMigrationHandler(handler1);

            // Versions
            var handler2 =
                new MigrationHandlerForAddingNewMemberToDynamicDataObjectOrUsingExistingMember(
                    source: Owned.By<CFDPostAddin>("AddValueQuantityNameProperty"),
                    description: null,
                    scope: PersistenceScope.Resultfile,
                    appliesToModelClasses: ListOperations.Create(new[] { "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer" }),
                    dataSpec: "Melmedex.Core.DataModel.DataObjects.DynamicDataObject, Melviren.Core")
                {
                    // Workbench minimum version to read this resultfile.
                    TargetFrameworkVersion = new Version(14, 0, 2, 0),
                    // Workbench minimum version to produce this resultfile.
                    TargetPersistableModelVersion = new Version(14, 0, 0, 0),
                };
            // The added member is named ValueQuantityName and holds a string. This handler targets
            // the 14.0 versions, later than the 12.1 rename above.
            handler2.AddMember("ValueQuantityName", new StringSpec(), null);
            // The member is added before registration, so the handler already carries it when the
            // manager receives it.
            context.MigrationManager.RegisterMigrationHandler(handler2);
            #endregion
        }
    }
}
