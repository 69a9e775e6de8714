/*
 * Checks the data-model add-in both on its own and inside a started host. CreateContainer maps
 * container type names, loading the old AutodynSetup name as AUTODYN_Solution and rejecting
 * unknown names. Persistence scopes differ per container type. Starting a host registers two
 * entity-rename migration handlers.
 */
using System;
using System.IO;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;
using DataModelAddin = Melmedex.AUTODYN.DataModel.Addin;

namespace Melmedex.Tests.P009
{
    public class DataModelAddinTests
    {
        [Fact]
        public void ContainersAreMadeUnderTheirTypeAndTheOldSetupNameLoadsAsASolution()
        {
            DataModelAddin addin = new DataModelAddin();

            Assert.Equal("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results", addin.CreateContainer("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results").Type);
            Assert.Equal("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", addin.CreateContainer("Melmedex.AUTODYN.DataModel.Addin:AutodynSetup").Type);
            // xUnit's Assert.Throws requires exactly System.Exception, not a subclass of it.
            Assert.Throws<Exception>(() => addin.CreateContainer("Melmedex.AUTODYN.DataModel.Addin:Other"));
            Assert.Equal(PersistenceScope.Project, addin.GetContainerPersistenceScope("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results"));
            // The remap container is not kept per user, unlike the project-scoped results
            // container.
            Assert.Equal(PersistenceScope.NonUser, addin.GetContainerPersistenceScope("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Remap"));
        }

        [Fact]
        public void LoadingRegistersTheRenamesOfOldProjects()
        {
            JournalRunner runner = HostRun.Start(new StringWriter());

            // Handlers are looked up by the add-in-qualified name. The cast fails if a handler of
            // another kind is registered under that name.
            MigrationHandlerForEntityTypeRename solution = (MigrationHandlerForEntityTypeRename)runner.Session.MigrationManager.Handlers["Melmedex.AUTODYN.DataModel.Addin:SolutionEntityMigration"];
            MigrationHandlerForEntityTypeRename results = (MigrationHandlerForEntityTypeRename)runner.Session.MigrationManager.Handlers["Melmedex.AUTODYN.DataModel.Addin:ResultsEntityMigration"];
            Assert.Equal("AutodynSetup", solution.NewContainerType);
            Assert.Equal("AutodynAnalysis", results.NewContainerType);
            // Only the results handler's target model version is checked here.
            Assert.Equal(new Version(2, 1, 0, 0), results.TargetPersistableModelVersion);
        }
    }
}
