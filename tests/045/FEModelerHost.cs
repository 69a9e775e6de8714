using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;

namespace Melmedex.Tests.P045
{
    /// <summary>The host with the FE Modeler add-in, its editor found where the editor's stand-in is built.</summary>
    internal static class FEModelerHost
    {
        public static JournalRunner Start(StringWriter output)
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(FEModelerHost).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "FEModelerStandIn", "bin", "Debug")));
            return HostRun.Start(output);
        }

        /// <summary>An ABAQUS input of two shell elements on six nodes, written for the test.</summary>
        public static string PlateMesh()
        {
            string file = Path.Combine(Path.GetTempPath(), "fem-" + Guid.NewGuid().ToString("N") + ".inp");
            File.WriteAllLines(file, new[]
            {
                "*NODE", "1, 0, 0, 0", "2, 1, 0, 0", "3, 2, 0, 0", "4, 0, 1, 0", "5, 1, 1, 0", "6, 2, 1, 0",
                "*ELEMENT, TYPE=S4", "1, 1, 2, 5, 4", "2, 2, 3, 6, 5",
            });
            return file;
        }

        /// <summary>Journal lines that create a Finite Element Model system and keep its Model cell as $setup.</summary>
        public static readonly string[] System =
        {
            "Schematic.CreateSystemFromTemplate Template=\"Finite Element Model\" -> sys",
            "Schematic.GetContainer System=$sys ComponentName=FESetupCellTemplate -> setup",
        };

        public static string[] WithMesh(string file, string modelType = "Abaqus")
        {
            return System.Concat(new[] { "FEModeler.AddMeshFile Container=$setup FilePath=\"" + file + "\" ModelType=" + modelType + " -> mesh" }).ToArray();
        }

        public static DataContainerReference Setup(Project project)
        {
            return project.GetContainersByType("Melmedex.FEModeler.Core.Addin:FEMSetup").Single();
        }
    }
}
