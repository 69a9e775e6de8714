/*
 * Drives the AUTODYN system's context menu items through a journal runner, with gui lines run the
 * way the host's menus run them, and checks the command types that the system template names.
 * xUnit builds a new instance for each test, so each test gets its own temporary input folder and
 * a fresh session. The constructor creates the AUTODYN system and binds its solution and results
 * containers to $setup and $analysis. Run fails the test with the captured output when any line
 * fails. Tests that expect a refusal call runner.Run themselves and assert the count it returns.
 * Setup and WorkingDirectory read the solution data object anew on each access, so they reflect
 * each import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Tests.Host;
using Xunit;
using CommandUtilities = Melmedex.AUTODYN.Commands.Utilities;

namespace Melmedex.Tests.P010
{
    /// <summary>The GUI add-in's context menu operations, run as the host's menus run them, and the system template it registers.</summary>
    public class GuiOperationJobTests : IDisposable
    {
        /// <summary>
        /// The N format gives a GUID of bare hex digits, so each test instance gets its own folder
        /// name with no dashes.
        /// </summary>
        private readonly string input = Path.Combine(Path.GetTempPath(), "autodyn-gui-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public GuiOperationJobTests()
        {
            Directory.CreateDirectory(input);
            runner = HostRun.Start(output);
            Run("Schematic.CreateSystemFromTemplate Template=AUTODYN",
                "Schematic.GetContainer System=Autodyn ComponentName=AUTODYN_Solution -> setup",
                "Schematic.GetContainer System=Autodyn ComponentName=AUTODYN_Results -> analysis");
        }

        public void Dispose()
        {
            runner.Exit();
            Directory.Delete(input, true);
        }

        private void Run(params string[] lines)
        {
            // The runner returns how many journal lines failed. The assertion message carries the
            // whole captured output, so the error of a failing line shows in the test report.
            int failed = runner.Run(lines);
            Assert.True(failed == 0, output.ToString());
        }

        private Project Project { get { return runner.Session.Project; } }

        private DataContainerReference Cell(string type)
        {
            // Container types are qualified with the add-in's prefix. Single throws when no
            // container, or more than one, has the type, so these helpers rely on the one system
            // the constructor made.
            return Project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:" + type).Single();
        }

        private AUTODYNSolutionDataObject Setup { get { return CommandUtilities.GetSolutionDataObjectFromContainerRef(Project, Cell("AUTODYN_Solution")); } }

        /// <summary>
        /// Backslashes become slashes before GetDirectoryName. On a platform where '/' is the only
        /// separator, a Windows-style FileName would otherwise come back without its folder.
        /// </summary>
        private string WorkingDirectory { get { return Path.GetDirectoryName(Setup.FileName.Replace('\\', '/')); } }

        private string Write(string name)
        {
            string path = Path.Combine(input, name);
            // Every written file gets the same content; the tests rely only on its name.
            File.WriteAllText(path, "cycles=5");
            return path;
        }

        [Fact]
        public void ImportModelTakesThePickedFileAndItsRunsFilesOnlyWhenTheUserAgrees()
        {
            string model = Write("flyer_2.ad");
            // flyer_1.ad lies beside the picked flyer_2.ad. With answer=No it must stay out of the
            // working directory, and with answer=Yes it must be brought in.
            Write("flyer_1.ad");

            Run("gui \"Import Model...\" select=$setup file=" + model + " answer=No");
            Assert.Equal("flyer_2.ad", Path.GetFileName(Setup.FileName.Replace('\\', '/')));
            Assert.False(File.Exists(Path.Combine(WorkingDirectory, "flyer_1.ad")));

            Run("gui \"Import Model...\" select=$setup file=" + model + " answer=Yes");
            Assert.True(File.Exists(Path.Combine(WorkingDirectory, "flyer_1.ad")));

            // A cancelled file picker imports nothing.
            Run("gui \"Import Model...\" select=$setup file=Cancel");
            Assert.Equal("flyer_2.ad", Path.GetFileName(Setup.FileName.Replace('\\', '/')));
        }

        [Fact]
        public void EditModelOpensTheEditorAndIsHiddenWhileItIsOpen()
        {
            Run("gui \"Import Model...\" select=$setup file=" + Write("plate.ad"), "gui \"Edit Model...\" select=$setup");

            Assert.True(Melmedex.AUTODYN.Commands.Addin.GetIPCForReference(runner.Session.CommandManager.RootContext, Setup.GetDataReference()).IsIPCOpen());
            // Edited on its own: the analysis keeps its results.
            Assert.Equal(State.UpToDate, CommandUtilities.GetResultsDataObjectFromContainerRef(Project, Cell("AUTODYN_Results"))._resultsState.State);
            // The second Edit Model counts as one failed line, because the item is not offered
            // while the editor opened above is still open.
            Assert.Equal(1, runner.Run(new[] { "gui \"Edit Model...\" select=$setup" }));
            Assert.Contains("is not available for this selection", output.ToString());
            Run("Autodyn.Exit SolutionDataContainer=$setup");
        }

        [Fact]
        public void EditModelUpdatesTheSetupWhereACellOfTheSystemNeedsARefresh()
        {
            Run("gui \"Import Model...\" select=$setup file=" + Write("plate.ad"));
            // Marking the results component RefreshRequired turns the edit into an update of the
            // setup, which the assertion below sees as Obsolete results.
            Schematic.ComponentsOf(Project, Cell("AUTODYN_Results")).Single().State.State = State.RefreshRequired;

            Run("gui \"Edit Model...\" select=$setup");

            Assert.True(Melmedex.AUTODYN.Commands.Addin.GetIPCForReference(runner.Session.CommandManager.RootContext, Setup.GetDataReference()).IsIPCOpen());
            // Updated: the analysis's results are out of date.
            Assert.Equal(State.Obsolete, CommandUtilities.GetResultsDataObjectFromContainerRef(Project, Cell("AUTODYN_Results"))._resultsState.State);
            Run("Autodyn.Exit SolutionDataContainer=$setup");
        }

        [Fact]
        public void EditModelWaitsForAStaleUpstreamCellOfALinkedSetup()
        {
            // A mesh container whose component needs an update is made a source of the solution
            // component, and the setup is flagged as linked. With that stale upstream cell, the
            // edit below must open no editor.
            DataObjectContainer mesh = new DataObjectContainer("Mesh");
            DataContainerReference meshContainer = Project.AddContainer(mesh, "Mesh", "test");
            new ComponentEntity("Mesh", meshContainer, Schematic.StaticContainer(Project)).State.State = State.UpdateRequired;
            Schematic.ComponentsOf(Project, Cell("AUTODYN_Solution")).Single().Sources["SimulationGeneratedMesh"] = new List<DataContainerReference> { meshContainer };
            Setup.bLinked = true;

            Run("gui \"Edit Model...\" select=$setup");

            Assert.False(Melmedex.AUTODYN.Commands.Addin.GetIPCForReference(runner.Session.CommandManager.RootContext, Setup.GetDataReference()).IsIPCOpen());
        }

        [Fact]
        public void TheSystemTemplateNamesRegisteredCommands()
        {
            TemplateRepository templates = runner.Session.TemplateRepository;
            foreach (string cell in templates.SystemTemplates["AUTODYN"].ComponentGroups.SelectMany(g => g.Value))
                foreach (PropertyInfo property in typeof(ComponentTemplateRecord).GetProperties().Where(p => p.PropertyType == typeof(Type)))
                {
                    // Every Type-valued property of the component template record is read for each
                    // cell of the template's groups, and null values are skipped.
                    Type command = (Type)property.GetValue(templates.ComponentTemplates[cell]);
                    if (command == null) continue;
                    CommandAttribute attribute = (CommandAttribute)Attribute.GetCustomAttribute(command, typeof(CommandAttribute));
                    Assert.True(attribute != null, cell + " " + property.Name + ": " + command.Name + " is no command");
                    // The command must be found again under its attribute's Namespace and Name
                    // joined by a dot. For example, a Namespace Autodyn with a Name Exit must
                    // resolve as Autodyn.Exit.
                    Assert.Equal(command, runner.Session.CommandManager.FindCommandType(attribute.Namespace + "." + attribute.Name));
                }
        }
    }
}
