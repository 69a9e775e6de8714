/*
 * Tests the Geometry GUI add-in in a host session that the constructor starts for each test, with
 * a Geometry system already created and its cell bound to $geom. Dispose exits that session.
 * Before starting, the constructor points the install-directory variable at the built modeler and
 * clears the add-in's command context, as GeometryHost.Start does. The Project and Cell properties
 * read the live session, and Cell expects exactly one Geometry container. Tests check the
 * template's contents, run menu entries through gui journal lines, invoke the Browse operation
 * directly with a queued dialog answer, and stop a running modeler.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.DesignModeler.GUI;
using Melmedex.Host;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.View;
using Melmedex.Tests.Host;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Xunit;

namespace Melmedex.Tests.P015
{
    /// <summary>The Geometry GUI add-in: the system template it registers and its schematic menu entries, run as the host's menus run them.</summary>
    public class GeometryGuiTests : System.IDisposable
    {
        /// <summary>
        /// Collects everything the session prints; the Browse test searches it for the picked path.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public GeometryGuiTests()
        {
            string testDirectory = Path.GetDirectoryName(new System.Uri(typeof(GeometryGuiTests).Assembly.CodeBase).LocalPath);
            System.Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "DesignModelerStandIn", "bin", "Debug")));
            // Without this reset, a context left by an earlier session in the same process would
            // carry over into this one.
            Melmedex.DesignModeler.Core.Addin.SetCommandContext(null);
            runner = HostRun.Start(output);
            // Each test begins with this system; the runner keeps $geom bound for the journal
            // lines the test runs later.
            Assert.Equal(0, runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=Geometry -> sys",
                "Schematic.GetContainer System=$sys ComponentName=GeometryCellTemplate -> geom",
            }));
        }

        public void Dispose()
        {
            runner.Exit();
        }

        private Project Project { get { return runner.Session.Project; } }

        /// <summary>
        /// Single throws unless exactly one container of the Geometry type exists, so a test that
        /// added a second cell would fail here.
        /// </summary>
        private DataContainerReference Cell { get { return Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry").Single(); } }

        [Fact]
        public void TheGeometryTemplateMakesOneGeometryCellAndTheModelerTemplateNeedsItsFeature()
        {
            // Expects exactly one system in the schematic. It must contain only the Geometry
            // container and carry the commands' abbreviation constant.
            SystemEntity system = Schematic.StaticContainer(Project).GetDataObjectsByType<SystemEntity>().Single();
            Assert.Equal(new[] { "Melmedex.DesignModeler.Core.Addin:Geometry" }, system.ContainsContainers.Select(Project.GetContainerType));
            Assert.Equal(Melmedex.DesignModeler.Core.Commands.DesignModelerStringConstants.geometrySystemTypeAbbr, system.Properties["SystemTypeAbbreviation"].Single());
            // The Modeler template is absent from this session's repository.
            Assert.False(runner.Session.TemplateRepository.SystemTemplates.ContainsKey("Modeler"));
        }

        [Fact]
        public void EditAndCheckInStayClosedWhileTheLicencesAreRefused()
        {
            // Which modeler edits the cell is chosen by licence; neither licence can be had.
            Assert.Equal(1, runner.Run(new[] { "gui \"Edit...\" select=$geom" }));
            // A menu entry that stays closed makes its gui line fail, so each Run counts one
            // failure.
            Assert.Equal(1, runner.Run(new[] { "gui \"Save to Teamcenter...\" select=$geom" }));
        }

        [Fact]
        public void BrowseSetsThePickedCadFileOnTheSelectedCellAndRemembersIt()
        {
            // A minimal text STL part: one named solid with no facets.
            string part = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".stl");
            File.WriteAllLines(part, new[] { "solid Plate", "endsolid Plate" });
            var view = new ProjectSchematicView();
            view.Selected.Add(Cell);
            // Any answers queued by another test are cleared first, so the file dialog gets this
            // part.
            DialogAnswers.Clear();
            DialogAnswers.Add(part);
            // Behind the licence check, as the host would run it with a licence.
            new SetGeometryFile().Invoke(new GuiOperationContext(view, runner.Session.CommandManager.RootContext));

            Assert.Equal(0, runner.Run(new[] { "DesignModeler.GetGeometryFile Container=$geom" }));
            Assert.Contains("GeometryFilePath = " + part, output.ToString());
            // The pick is also recorded in the recently used files list under the GeometryFileType
            // type.
            Assert.Contains(RecentlyUsedFilesManager.GetFileList(), f => f.Name == part && f.Type == "GeometryFileType");
        }

        [Fact]
        public void StopClosesTheRunningModeler()
        {
            string part = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".stl");
            File.WriteAllLines(part, new[] { "solid Plate", "endsolid Plate" });
            Assert.Equal(0, runner.Run(new[]
            {
                "DesignModeler.SetCADFile GeometryContainer=$geom FilePath=\"" + part + "\"",
                "DesignModeler.EditGeometry GeometryContainer=$geom Interactive=true",
            }));
            // The cell's container object holds a single GeometryDataObject, whose IsRunning shows
            // whether the modeler runs.
            var geometry = Project.GetContainerObject(Cell, "test") as Melmedex.Core.DataModel.DataObjects.DataObjectContainer;
            var data = geometry.GetDataObjectsByType<Melmedex.DesignModeler.Core.DataModel.GeometryDataObject>().Single();
            Assert.True(data.IsRunning);

            // Stop runs through the menu with $geom selected and must leave the same data object
            // not running.
            Assert.Equal(0, runner.Run(new[] { "gui \"Stop\" select=$geom" }));
            Assert.False(data.IsRunning);
        }
    }
}
