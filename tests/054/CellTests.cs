using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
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
            Assert.True(failed == 0, output.ToString());
            string text = output.ToString();
            // The system type comes from the system's properties: no analysis, physics or solver is set.
            Assert.Contains("SystemType for Any|Any|Any", text);
            Assert.Contains("DataEntity = MeshProperties:", text);
            Assert.Contains("DataEntity = SimulationGeneratedMesh:", text);
            Assert.Contains("ParametersCount = 0", text);
        }

        [Fact]
        public void TheModelEntityIsMadeOnlyWhenTheEditorFirstOpensTheCell()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            Assert.Equal(1, runner.Run(MeshingHost.System.Concat(new[] { "Meshing.GetMechanicalModel Container=$mesh" })));
            Assert.Contains("does not contain the required entity type MechanicalModel", output.ToString());
        }

        [Fact]
        public void TheCellsSourcesChangeWithNoSourcesGiven()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            int failed = runner.Run(MeshingHost.System.Concat(new[] { "Meshing.ModelSourcesChanged Container=$mesh" }));
            Assert.True(failed == 0, output.ToString());
        }

        [Fact]
        public void AnImportedFluentMeshBecomesTheCellsRegisteredMeshFile()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            string file = MeshingHost.FluentMesh();
            int failed = runner.Run(MeshingHost.System.Concat(new[] { "Meshing.ImportMesh Model=$mesh FilePath=\"" + file + "\" MeshType=FLUENT" }));
            Assert.True(failed == 0, output.ToString());

            var project = runner.Session.Project;
            DataReference mesh = MeshingHost.Entity(runner, "MeshingMesh");
            var imported = (DataReference)project.GetProperty(mesh, "ImportedMeshFile");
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
            Assert.Equal(1, runner.Run(MeshingHost.System.Concat(new[] { "Meshing.ImportMesh Model=$mesh FilePath=\"" + file + "\" MeshType=Unknown" })));
            Assert.Contains("Unknown MeshType", output.ToString());
            Assert.Null(runner.Session.Project.GetProperty(MeshingHost.Entity(runner, "MeshingMesh"), "ImportedMeshFile"));
        }
    }
}
