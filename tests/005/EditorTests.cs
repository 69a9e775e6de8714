/*
 * Drives the AQWA editor through journal commands and checks what it reports about itself and its
 * process. Each test starts a host that writes to a StringWriter and builds a system from
 * AqwaHost.DiffractionSystem, whose commands leave the model container in $model. It then edits,
 * queries, updates or exits that model. To watch the editor's own process, two tests use
 * reflection on CoreAddin's private static _addinConMgrDic, keyed by the model's ModelHash, and
 * take the connection's ClientProcess. Every test ends its editor, either by AQWA.ExitCommand or
 * by opening a project.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.AQWA;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P005
{
    public class EditorTests
    {
        [Fact]
        public void EditStartsTheEditorWhichRunsScriptsAndExits()
        {
            var output = new StringWriter();
            // AqwaHost.Start returns a runner whose command log, error text included, goes to
            // output; the asserts below read that log back as one string.
            JournalRunner runner = AqwaHost.Start(output);
            // Run takes the whole sequence in one call, and its result counts the commands that
            // failed, so 0 means every line ran. "-> status" binds the status result, and the
            // SendCommand text is a script for the running editor.
            int failed = runner.Run(AqwaHost.DiffractionSystem.Concat(new[]
            {
                "AQWA.EditModel Container=$model",
                "AQWA.EditorStatus Container=$model -> status",
                "AQWA.SendCommand Container=$model Command=\"WBScript.Out('hi'); WBScript.Save();\"",
            }));
            // Passing the log as the assertion message shows which journal line failed.
            Assert.True(failed == 0, output.ToString());
            string text = output.ToString();
            Assert.Contains("Running = True", text);
            // The editor has no licence to give: the licence check stays in force.
            Assert.Contains("HasLicense = False", text);

            Project project = runner.Session.Project;
            // ModelHash is the key of this model's connection manager in the dictionary read next.
            string hash = (string)AqwaHost.Property(project, AqwaHost.Container(project, "AqwaModel"), "AqwaModel", "ModelHash");
            // Reflection reads CoreAddin's private static _addinConMgrDic, so renaming that field
            // breaks this test only at run time. Being static, it is shared by every runner in the
            // test process.
            var managers = (System.Collections.IDictionary)typeof(CoreAddin).GetField("_addinConMgrDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The editor's OS process is kept so its exit can still be awaited after the add-in
            // stops reporting it as running.
            Process editor = ((CoreAddin.AddinConnectionManager)managers[hash])._AQWAConnection.ClientProcess;

            // A later Run on the same runner still resolves $model, so journal variables outlive a
            // single Run call.
            Assert.Equal(0, runner.Run(new[] { "AQWA.ExitCommand Container=$model" }));
            // WaitForExit(10000) returns false if the process is still alive after ten seconds,
            // which fails the test instead of hanging it.
            Assert.True(editor.WaitForExit(10000));
            Assert.Equal(0, runner.Run(new[] { "AQWA.EditorStatus Container=$model" }));
            // Matching the whole tail pins the status layout: three lines, the last two indented
            // by two spaces, each ending in Environment.NewLine. With the editor gone, the licence
            // reads True, where it read False while the editor ran.
            Assert.EndsWith("Running = False" + System.Environment.NewLine + "  Busy = False" + System.Environment.NewLine + "  HasLicense = True" + System.Environment.NewLine, output.ToString());
        }

        [Fact]
        public void AnEditorToldToExitIsNotRunningFromThenOn()
        {
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // This result is not checked; only the exit and status pair below is asserted.
            runner.Run(AqwaHost.DiffractionSystem.Concat(new[] { "AQWA.EditModel Container=$model" }));
            // Asked at once, before the editor's process has ended.
            Assert.Equal(0, runner.Run(new[] { "AQWA.ExitCommand Container=$model", "AQWA.EditorStatus Container=$model" }));
            // Passing here shows that the status does not wait on the editor's process having
            // ended.
            Assert.Contains("Running = False", output.ToString());
        }

        [Fact]
        public void OpeningAProjectEndsTheEditorOfTheProjectItReplaces()
        {
            // A GUID-named folder under the temp path keeps runs apart, and it must exist before
            // Project.Save writes p.wbpj into it.
            string file = Path.Combine(Path.GetTempPath(), "aqwa-open-" + System.Guid.NewGuid().ToString("N"), "p.wbpj");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // Saving first gives the project a file, so the later Project.Open can reopen that
            // same file.
            runner.Run(AqwaHost.DiffractionSystem.Concat(new[] { "Project.Save FilePath=\"" + file + "\" Overwrite=true", "AQWA.EditModel Container=$model" }));
            Project project = runner.Session.Project;
            string hash = (string)AqwaHost.Property(project, AqwaHost.Container(project, "AqwaModel"), "AqwaModel", "ModelHash");
            var managers = (System.Collections.IDictionary)typeof(CoreAddin).GetField("_addinConMgrDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Process editor = ((CoreAddin.AddinConnectionManager)managers[hash])._AQWAConnection.ClientProcess;

            // The open tells the add-ins first (ProjectAboutToReplace): the editor of the replaced project exits.
            Assert.Equal(0, runner.Run(new[] { "Project.Open FilePath=\"" + file + "\"" }));
            // Opening the file replaces the session's project, and the old project's editor must
            // end within ten seconds.
            Assert.True(editor.WaitForExit(10000));
        }

        [Fact]
        public void UpdateStopsAtTheMissingLicence()
        {
            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            runner.Run(AqwaHost.DiffractionSystem.Concat(new[] { "AQWA.EditModel Container=$model" }));
            // Without a licence, AQWA.UpdateModel is the one failing command, so Run returns 1 and
            // the log carries the licence message.
            Assert.Equal(1, runner.Run(new[] { "AQWA.UpdateModel Container=$model" }));
            Assert.Contains("does not have a license", output.ToString());
            // This closes the editor started above; the result is not checked.
            runner.Run(new[] { "AQWA.ExitCommand Container=$model" });
        }
    }
}
