/*
 * Journal-driven tests of the Meshing add-in's cell commands. Each test starts a fresh host
 * writing into a StringWriter, runs MeshingHost.System to create a Mesh system with its cell bound
 * to $mesh, appends commands, and checks the count Run returns as the number of failed lines.
 * Several tests also read or set entity properties through runner.Session.Project, to check
 * imported files, change an upstream cell's state, or set up conditions that journal lines cannot.
 * Journal lines ending in "-> name" bind a result that later lines use as $name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P054
{
    public class CellTests
    {
        [Fact]
        public void AMeshSystemsCellHoldsTheMeshingEntities()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            int failed = runner.Run(MeshingHost.System.Concat(new[]
            {
                "Meshing.GetMechanicalSystemType Container=$mesh",
                "Meshing.GetMeshProperties Container=$mesh",
                "Meshing.GetSimulationGeneratedMesh Container=$mesh",
                "Meshing.GetParametersCount Container=$mesh",
            }));
            // The captured output is the assertion message, so a failure shows which journal line
            // went wrong.
            Assert.True(failed == 0, output.ToString());
            string text = output.ToString();
            // The system type comes from the system's properties: no analysis, physics or solver is set.
            Assert.Contains("SystemType for Any|Any|Any", text);
            // Each query writes its entity as "DataEntity = <type>:", and that text is what is
            // matched here.
            Assert.Contains("DataEntity = MeshProperties:", text);
            Assert.Contains("DataEntity = SimulationGeneratedMesh:", text);
            Assert.Contains("ParametersCount = 0", text);
        }

        [Fact]
        public void TheModelEntityIsMadeOnlyWhenTheEditorFirstOpensTheCell()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            // Only the last line fails, because the editor has never opened the cell and so no
            // MechanicalModel exists yet.
            Assert.Equal(1, runner.Run(MeshingHost.System.Concat(new[] { "Meshing.GetMechanicalModel Container=$mesh" })));
            Assert.Contains("does not contain the required entity type MechanicalModel", output.ToString());
        }

        [Fact]
        public void ACellTheEditorNeverOpenedIsCleaned()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            // Cleaning succeeds even though no model was ever made for the cell.
            int failed = runner.Run(MeshingHost.System.Concat(new[] { "Meshing.CleanContainer Container=$mesh" }));
            Assert.True(failed == 0, output.ToString());
        }

        [Fact]
        public void ARefreshIsRefusedForAFailedUpstreamCellButNotForOneWithWarnings()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            // This builds a Geometry system, connects its cell's Geometry transfer into the Mesh
            // cell, and updates the geometry. All lines must succeed before the upstream state is
            // changed.
            Assert.True(runner.Run(MeshingHost.System.Concat(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=Geometry -> gsys",
                "Schematic.GetContainer System=$gsys ComponentName=GeometryCellTemplate -> geom",
                "Schematic.GetComponent System=$gsys Name=GeometryCellTemplate -> geomCell",
                "Schematic.GetComponent System=$sys Name=Mesh -> meshCell",
                "Schematic.CreateTransferConnection Source=$geomCell TransferName=Geometry Target=$meshCell",
                "DesignModeler.UpdateGeometry Container=$geom",
            })) == 0, output.ToString());
            // The first Single requires exactly one Geometry template cell, and the second
            // requires exactly one component for it.
            var geometry = Melmedex.ProjectSchematic.Schematic.ComponentsOf(runner.Session.Project,
                Melmedex.Tests.Host.TemplateCells.Of(runner.Session.Project, "GeometryCellTemplate").Single()).Single();
            // With warnings the geometry is valid: the refresh goes on (and stops later, at the editor's licence).
            geometry.State = new Melmedex.ProjectSchematic.Queries.ComponentState(Melmedex.ProjectSchematic.State.ProcessingCompletedWithWarnings, "");
            // The failure count is not checked, because this refresh still stops at the editor's
            // licence. Only the missing "need attention" text matters.
            runner.Run(new[] { "Meshing.RefreshModel Container=$mesh" });
            Assert.DoesNotContain("need attention", output.ToString());
            geometry.State = new Melmedex.ProjectSchematic.Queries.ComponentState(Melmedex.ProjectSchematic.State.Failed, "");
            // With the upstream component Failed, the refresh is the one failing line and reports
            // the components that need attention.
            Assert.Equal(1, runner.Run(new[] { "Meshing.RefreshModel Container=$mesh" }));
            Assert.Contains("The following components need attention before proceeding:", output.ToString());
        }

        [Fact]
        public void TheCellsSourcesChangeWithNoSourcesGiven()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            // Run with no sources given, the command still completes without a failure.
            int failed = runner.Run(MeshingHost.System.Concat(new[] { "Meshing.ModelSourcesChanged Container=$mesh" }));
            Assert.True(failed == 0, output.ToString());
        }

        [Fact]
        public void AnImportedFluentMeshBecomesTheCellsRegisteredMeshFile()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            string file = MeshingHost.FluentMesh();
            // The path is quoted so that a temporary path with spaces stays one value.
            int failed = runner.Run(MeshingHost.System.Concat(new[] { "Meshing.ImportMesh Model=$mesh FilePath=\"" + file + "\" MeshType=FLUENT" }));
            Assert.True(failed == 0, output.ToString());

            var project = runner.Session.Project;
            DataReference mesh = MeshingHost.Entity(runner, "MeshingMesh");
            var imported = (DataReference)project.GetProperty(mesh, "ImportedMeshFile");
            // The registered file's Location is exactly the path that was passed in.
            Assert.Equal(file, (string)project.GetProperty(imported, "Location"));
            // Compared by value: the GUI add-in's names of the types (FluentMesh, Fluent) are other names of the same member.
            Assert.Equal(Melmedex.Meshing.Core.Commands.MeshFileType.FLUENT, project.GetProperty(mesh, "ImportedMeshFileType"));
        }

        [Fact]
        public void AMeshOfUnknownTypeIsNotImported()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            string file = MeshingHost.FluentMesh();
            // Exactly one line fails, and the next assertion shows that nothing was registered
            // before the type was rejected.
            Assert.Equal(1, runner.Run(MeshingHost.System.Concat(new[] { "Meshing.ImportMesh Model=$mesh FilePath=\"" + file + "\" MeshType=Unknown" })));
            Assert.Contains("Unknown MeshType", output.ToString());
            Assert.Null(runner.Session.Project.GetProperty(MeshingHost.Entity(runner, "MeshingMesh"), "ImportedMeshFile"));
        }

        [Fact]
        public void ResettingAMeshAssembledFromAnUpstreamMeshGroupsObjectsBySourceAgain()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            // The cell is reset only once the editor has opened it (it makes the cell's model then).
            Assert.True(runner.Run(MeshingHost.System.Concat(MeshingHost.System).Concat(new[] { "Meshing.EditModel Container=$mesh Interactive=true", "Meshing.ExitMeshingEditor Container=$mesh SaveDatabase=false" })) == 0, output.ToString());
            var project = runner.Session.Project;
            var cells = Melmedex.Tests.Host.TemplateCells.Of(project, "SimulationMeshingModelCellTemplate");
            // The first cell's mesh output becomes the source of the last cell, keyed by the
            // output provider's name.
            var sources = new Melmedex.ProjectSchematic.SourceContainerDictionary { { "MeshingGeneratedMeshOutputProvider", new List<DataContainerReference> { cells.First() } } };
            // The command is invoked directly on the root context rather than from a journal line,
            // and the test waits for it before reading the assembly entity.
            runner.Session.CommandManager.RootContext.InvokeAsync(new Melmedex.Meshing.Core.Commands.ModelSourcesChanged { Container = cells.Last(), SourceContainers = sources }).Wait();
            DataReference assembly = MeshingHost.Entity(runner, "GeneralMeshAssemblyProperties");
            // The flag is set to false so that the reset has something visible to restore.
            project.SetProperty(assembly, "GroupObjectsBySource", false);
            // The editor's stand-in leaves the model unsaved (ModelId -1), and such a cell has nothing to reset: as if saved.
            project.SetProperty(MeshingHost.Entity(runner, "MechanicalModel"), "ModelId", 1);

            Assert.True(runner.Run(new[] { "Meshing.ResetModel Container=$mesh" }) == 0, output.ToString());
            // Resetting a mesh assembled from an upstream mesh sets GroupObjectsBySource back to
            // true.
            Assert.Equal(true, project.GetProperty(assembly, "GroupObjectsBySource"));
        }
    }
}
