using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;

namespace Melmedex.Tests.P054
{
    /// <summary>The host with the Meshing add-in, its editor found where the editor's stand-in is built.</summary>
    internal static class MeshingHost
    {
        public static JournalRunner Start(StringWriter output)
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(MeshingHost).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "MeshingStandIn", "bin", "Debug")));
            return HostRun.Start(output);
        }

        /// <summary>Journal lines that create a Mesh system and keep its Mesh cell as $mesh.</summary>
        public static readonly string[] System =
        {
            "Schematic.CreateSystemFromTemplate Template=\"Mesh\" -> sys",
            "Schematic.GetContainer System=$sys ComponentName=SimulationMeshingModelCellTemplate -> mesh",
        };

        /// <summary>The entity of that type in the Mesh cell last created.</summary>
        public static DataReference Entity(JournalRunner runner, string type)
        {
            Project project = runner.Session.Project;
            DataContainerReference cell = TemplateCells.Of(project, "SimulationMeshingModelCellTemplate").Last();
            return project.GetDataReferencesByType(cell, type).Single();
        }

        /// <summary>A FLUENT mesh file of one triangle, written for the test.</summary>
        public static string FluentMesh()
        {
            string file = Path.Combine(Path.GetTempPath(), "mesh-" + Guid.NewGuid().ToString("N") + ".msh");
            File.WriteAllLines(file, new[] { "(2 2)", "(10 (0 1 3 1 2)(", "0 0", "1 0", "0 1", "))", "(12 (0 1 1 1 1))" });
            return file;
        }
    }
}
