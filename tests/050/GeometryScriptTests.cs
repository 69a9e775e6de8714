using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P050
{
    public class GeometryScriptTests
    {
        [Fact]
        public void AnIceSolverDataQuerySentToTheGeometryEditorWritesItsNamedSelectionsForTheAddinToReadBack()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(GeometryScriptTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "DesignModelerStandIn", "bin", "Debug")));
            Melmedex.DesignModeler.Core.Addin.SetCommandContext(null);
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            Assert.True(runner.Run(new[] { "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys" }) == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference setup = project.GetContainers().First(c => project.GetDataReferencesByType(c, "ICESetupData").Any());
            string file = Path.Combine(Path.GetTempPath(), "ns-" + Guid.NewGuid().ToString("N") + ".txt");

            // The editor, started for the script, gets a cylinder body and is asked for the volume selections.
            IFullContext context = runner.Session.CommandManager.RootContext;
            context.InvokeAsync("ICEngine.ICESendCommandToGeom", new ArgumentDictionary { { "contRef", setup }, { "command", "DM.Box('cylinder', '1', '2', '3'); ag.m.ICGetSolverData(\"ns_volume\", \"" + file + "\");" } }).Wait();

            Assert.Equal(new[] { "1", "cylinder" }, File.ReadAllLines(file));
        }
    }
}
