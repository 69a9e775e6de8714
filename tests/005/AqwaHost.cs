/*
 * Helpers for the AQWA cell tests. Start sets an environment variable pointing the host at the
 * external editor's build folder, then starts the host. DiffractionSystem holds the journal lines
 * that build a system and name its cells. Container and Property look up a cell or an entity
 * property in the resulting project, and both use Single, so more than one match throws.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;

namespace Melmedex.Tests.P005
{
    /// <summary>The host with the AQWA add-ins, its external editor found where the editor's stand-in is built.</summary>
    internal static class AqwaHost
    {
        public static JournalRunner Start(StringWriter output)
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(AqwaHost).Assembly.CodeBase).LocalPath);
            // The editor's Debug build folder is reached three levels up from the test assembly's
            // folder, and the variable is set before HostRun.Start.
            Environment.SetEnvironmentVariable("MELMEDEX_WB_BIN_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "AqwaEditorStandIn", "bin", "Debug")));
            return HostRun.Start(output);
        }

        /// <summary>Journal lines that create a diffraction system and keep its four cells as $model, $setup, $solution, $results.</summary>
        public static readonly string[] DiffractionSystem =
        {
            "Schematic.CreateSystemFromTemplate Template=\"Hydrodynamic Diffraction (AQWA)\" -> sys",
            "Schematic.GetContainer System=$sys ComponentName=AQWAModelCellTemplate -> model",
            "Schematic.GetContainer System=$sys ComponentName=AQWASetupCellTemplate -> setup",
            "Schematic.GetContainer System=$sys ComponentName=AQWASolutionCellTemplate -> solution",
            "Schematic.GetContainer System=$sys ComponentName=AQWAResultsCellTemplate -> results",
        };

        public static DataContainerReference Container(Project project, string type)
        {
            // Type names are prefixed with the add-in's name and a colon: AqwaSetup becomes
            // Melmedex.AQWA.CoreAddin:AqwaSetup.
            return project.GetContainersByType("Melmedex.AQWA.CoreAddin:" + type).Single();
        }

        public static object Property(Project project, DataContainerReference container, string entity, string property)
        {
            // The container must hold exactly one entity of the given type.
            return project.GetProperty(project.GetDataReferencesByType(container, entity).Single(), property);
        }
    }
}
