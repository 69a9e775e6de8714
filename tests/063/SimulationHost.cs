using System;
using System.Collections.Generic;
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

        /// <summary>Journal lines, after <see cref="System"/>, that link an updated Geometry cell to $model and open the
        /// editor, whose refresh of the model attaches the geometry.</summary>
        public static string[] GeometryAttached()
        {
            return GeometryLinked().Concat(new[]
            {
                "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=false RequireLicense=false StartReadOnly=false",
                "Mechanical.RefreshModel Container=$model",
            }).ToArray();
        }

        /// <summary>Journal lines, after <see cref="System"/>, that link an updated Geometry cell (a CAD file of the
        /// modeler stand-in's) to $model (as $modelCell).</summary>
        public static string[] GeometryLinked()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(SimulationHost).Assembly.CodeBase).LocalPath);
            string cadFile = Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "examples", "designmodeler", "bracket.x_t"));
            return new[]
            {
                "Schematic.CreateSystemFromTemplate Template=Geometry -> geometrySystem",
                "Schematic.GetContainer System=$geometrySystem ComponentName=GeometryCellTemplate -> geometry",
                "Schematic.GetComponent System=$geometrySystem Name=GeometryCellTemplate -> geometryCell",
                "DesignModeler.SetCADFile GeometryContainer=$geometry FilePath=\"" + cadFile + "\"",
                "DesignModeler.UpdateGeometry Container=$geometry",
                "Schematic.GetComponent System=$sys Name=Model -> modelCell",
                "Schematic.CreateTransferConnection Source=$geometryCell TransferName=Geometry Target=$modelCell",
            };
        }

        /// <summary>Runs the lines with the failures of the editor's calls (which the add-in writes to the error stream
        /// where it goes on) in the output.</summary>
        public static int RunWithEditorErrors(JournalRunner runner, IEnumerable<string> lines, StringWriter output)
        {
            TextWriter error = Console.Error;
            Console.SetError(output);
            try
            {
                return runner.Run(lines);
            }
            finally
            {
                Console.SetError(error);
            }
        }

        /// <summary>The last cell made from the component template, or else the last container of that name (a copy).</summary>
        public static DataContainerReference Cell(JournalRunner runner, string template)
        {
            var cells = TemplateCells.Of(runner.Session.Project, template);
            return cells.Any() ? cells.Last() : runner.Session.Project.GetContainers().Last(c => c.Name.StartsWith(template, StringComparison.Ordinal));
        }
    }
}
