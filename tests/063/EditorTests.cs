using System.IO;
using System.Linq;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class EditorTests
    {
        [Fact]
        public void TheEditorStartsUnlicensedAndRefusesToSave()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=false RequireLicense=false StartReadOnly=false",
                "Mechanical.SendCommand Container=$model Command=\"ExtAPI.Log.WriteMessage('model')\" Language=Python",
                "Mechanical.Save Model=$model",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            // Only the save fails: the editor has no licence to write the database with.
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("Saving the database needs a Mechanical licence", output.ToString());
        }

        [Fact]
        public void TheAttachedGeometryIsExported()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "bracket.geo");
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.ExportGeometry Model=$model FilePath=\"" + file + "\"",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("body Upright solid", File.ReadAllText(file));
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void AStartThatRequiresTheLicenceIsRefused()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            Assert.Equal(1, runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=true RequireLicense=true StartReadOnly=false",
            })));
            Assert.Contains("does not have a valid license", output.ToString());
        }
    }
}
