/*
 * Tests open, query and close the Meshing editor through journal commands and check the output and
 * failure counts. One test listens to the framework's published events to catch the licence
 * warning, and removes its handler before asserting. Another saves and reopens a project around an
 * edit. The last checks that script and update commands fail at the licence and leave no editor
 * running.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.Events;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P054
{
    public class EditorTests
    {
        /// <summary>
        /// The same text is matched in published events and in the exception lines written to the
        /// output.
        /// </summary>
        private const string NoLicence = "The Meshing editor does not have a valid license";

        [Fact]
        public void EditOpensTheCellInTheEditorWhichExits()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            // A concurrent queue is used because events may be published from a thread other than
            // the test's.
            var published = new System.Collections.Concurrent.ConcurrentQueue<string>();
            System.EventHandler<EventPublishedArgs> listen = (s, e) => published.Enqueue(e.Event.ToString());
            EventManager.FrameworkInstance.Published += listen;
            int failed = runner.Run(MeshingHost.System.Concat(new[]
            {
                "Meshing.EditModel Container=$mesh Interactive=true",
                "IsMeshingRunning Container=$mesh",
                "Meshing.GetMechanicalModel Container=$mesh",
            }));
            // EventManager.FrameworkInstance is one shared instance, so a handler left attached
            // would keep collecting events from later tests.
            EventManager.FrameworkInstance.Published -= listen;
            string text = output.ToString();
            Assert.True(failed == 0, text);
            Assert.Contains("IsRunning = True", text);
            // The editor opens without a licence: the model is shown read-only, with a warning.
            Assert.Contains(published, m => m.Contains(NoLicence));
            Assert.Contains("DataEntity = MechanicalModel:", text);

            Assert.Equal(0, runner.Run(new[] { "Meshing.ExitMeshingEditor Container=$mesh SaveDatabase=false", "IsMeshingRunning Container=$mesh" }));
            // The last output line is the IsRunning result, which shows the editor ended after
            // ExitMeshingEditor.
            Assert.EndsWith("IsRunning = False" + System.Environment.NewLine, output.ToString());
        }

        [Fact]
        public void ACellTheEditorNeverOpenedIsExitedWithoutAnError()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            // Exiting a cell whose editor never started counts as success, not as a failed line.
            int failed = runner.Run(MeshingHost.System.Concat(new[] { "Meshing.ExitMeshingEditor Container=$mesh SaveDatabase=false" }));
            Assert.True(failed == 0, output.ToString());
        }

        [Fact]
        public void AnOpenedProjectsCellIsEditedAndTheProjectSavedAgain()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            string folder = Path.Combine(Path.GetTempPath(), "p054-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string project = Path.Combine(folder, "mesh.wbpj");
            // The open makes the cell's objects by their constructors (the editor's lock of its connection), their saved data read over them.
            int failed = runner.Run(MeshingHost.System.Concat(new[]
            {
                "Project.Save FilePath=" + project + " Overwrite=true", "Project.Open FilePath=" + project,
                "Meshing.EditModel Container=$mesh Interactive=true", "Meshing.ExitMeshingEditor Container=$mesh SaveDatabase=false",
                "Project.Save FilePath=" + project + " Overwrite=true",
            }));
            Assert.True(failed == 0, output.ToString());
        }

        [Fact]
        public void ScriptsAndUpdatesStopAtTheEditorsLicence()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            // The system is created in its own run, so the next failure count covers only the
            // three lines below.
            Assert.Equal(0, runner.Run(MeshingHost.System));
            int failed = runner.Run(new[]
            {
                "Meshing.SendCommand Container=$mesh Command=\"1+1\"",
                "Meshing.UpdateModel Container=$mesh",
                "IsMeshingRunning Container=$mesh",
            });
            string text = output.ToString();
            // SendCommand and UpdateModel fail, while IsMeshingRunning itself succeeds.
            Assert.Equal(2, failed);
            // Splitting on '\n' counts output lines, and each refused command writes exactly one
            // AddinUserException line with the licence text.
            Assert.Equal(2, text.Split('\n').Count(l => l.Contains("AddinUserException: " + NoLicence)));
            // An editor started only for the refused work is closed again.
            Assert.Contains("IsRunning = False", text);
        }
    }
}
