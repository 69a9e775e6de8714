/*
 * Runs GUI menu operations as "gui" journal lines against a diffraction system built from
 * AqwaHost.DiffractionSystem. One test counts the StandardMessageEvent messages published through
 * EventManager.FrameworkInstance. Another reads the last directory that RecentlyUsedFilesManager
 * stored for a key. The third captures Console.Error to show that no event listener failed while
 * the system was created.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Host;
using Melmedex.Tests.P005;
using Xunit;

namespace Melmedex.Tests.P006
{
    public class GuiOperationTests
    {
        [Fact]
        public void EditMenusRefuseASystemWithoutGeometry()
        {
            var output = new StringWriter();
            var messages = new System.Collections.Generic.List<string>();
            JournalRunner runner = AqwaHost.Start(output);
            // The handler is added after Start, so it hears only messages raised by the commands
            // below, and it keeps each message's Details text.
            EventManager.FrameworkInstance.Published += (sender, e) => { if (e.Event is StandardMessageEvent) messages.Add(((StandardMessageEvent)e.Event).Details); };
            int failed = runner.Run(AqwaHost.DiffractionSystem.Concat(new[]
            {
                "gui ViewModel select=$model",
                "gui ViewSetup select=$setup",
                "gui ViewAnalysis select=$solution",
                "gui ViewResults select=$results",
                "AQWA.EditorStatus Container=$model",
            }));

            Assert.True(failed == 0, output.ToString());
            string text = output.ToString();
            // The four view menus, on the model, setup, analysis and results cells, each give one
            // refusal because the system's Geometry is undefined.
            Assert.Equal(4, messages.Count(m => m.Contains("Cannot edit system with undefined Geometry!")));
            // The refused menus started no editor.
            Assert.Contains("Running = False", text);
        }

        [Fact]
        public void ImportMenuKeepsThePickedProjectFile()
        {
            // This .aqdb path is never created; the menu only records where it points.
            string database = Path.Combine(Path.GetTempPath(), "aqwa-gui-" + System.Guid.NewGuid().ToString("N") + ".aqdb");
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            int failed = runner.Run(AqwaHost.DiffractionSystem.Concat(new[]
            {
                "gui \"Import AQWAWB Project...\" select=$model file=" + database,
            }));

            Assert.True(failed == 0, output.ToString());
            // The folder of the picked file is stored under the key
            // "AQWA:ActivateSetupFileLoading".
            Assert.Equal(Path.GetDirectoryName(database), RecentlyUsedFilesManager.GetLastDirectory("AQWA:ActivateSetupFileLoading"));
        }

        [Fact]
        public void TheCellsOfANewSystemTakeTheirIdsInTheSchematic()
        {
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            var errors = new StringWriter();
            TextWriter stderr = Console.Error;
            // Console.Error is swapped for a StringWriter so listener failures printed there can
            // be searched, and the finally restores it even if Run throws.
            Console.SetError(errors);
            int failed;
            try { failed = runner.Run(AqwaHost.DiffractionSystem); }
            finally { Console.SetError(stderr); }

            // The GUI add-in, loaded as with the GUI up, hears the schematic drawn anew with the system in it; its refresh
            // handler reads the model's geometry from the system's Geometry cell.
            Assert.True(failed == 0, output.ToString());
            Assert.DoesNotContain("listener failed", errors.ToString());
            var project = runner.Session.Project;
            var model = project.GetDataReferencesByType(AqwaHost.Container(project, "AqwaModel"), "AqwaModel").Single();
            // The model's coordinate reads "A3" only if the refresh handler ran after the
            // schematic gave the cells their ids.
            Assert.Equal("A3", project.GetProperty(model, "coordinate"));
        }
    }
}
