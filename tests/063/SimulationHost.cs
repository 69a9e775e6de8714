using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;

namespace Melmedex.Tests.P063
{
    /// <summary>The host with the Simulation add-in, and the journal lines that make a Static Structural system.</summary>
    internal static class SimulationHost
    {
        public static JournalRunner Start(StringWriter output)
        {
            // The editor is started as <install>/aisol/.workbench: the Meshing editor's stand-in, in its -DSApplet mode.
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(SimulationHost).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "MeshingStandIn", "bin", "Debug")));
            return HostRun.Start(output);
        }

        /// <summary>Journal lines that create a Static Structural system and keep its cells as $model, $setup, $solution, $results.</summary>
        public static readonly string[] System =
        {
            "Schematic.CreateSystemFromTemplate Template=\"Static Structural\" -> sys",
            "Schematic.GetContainer System=$sys ComponentName=Model -> model",
            "Schematic.GetContainer System=$sys ComponentName=Setup -> setup",
            "Schematic.GetContainer System=$sys ComponentName=Solution -> solution",
            "Schematic.GetContainer System=$sys ComponentName=Results -> results",
        };

        /// <summary>The last cell made from the component template.</summary>
        public static DataContainerReference Cell(JournalRunner runner, string template)
        {
            return runner.Session.Project.GetContainers().Last(c => c.Name.StartsWith(template, StringComparison.Ordinal));
        }
    }
}
