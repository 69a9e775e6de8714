using System;
using System.Diagnostics;
using System.IO;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.WorkBench;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P088
{
    /// <summary>
    /// The ACT add-in of the project run through the start: its commands are found by name, and its
    /// debug mode stays behind the licence check.
    /// </summary>
    public class ActWorkBenchTests
    {
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public ActWorkBenchTests()
        {
            runner = HostRun.Start(output);
        }

        [Fact]
        public void DebugModeIsRefusedByTheLicenceCheck()
        {
            int failed = runner.Run(new[] { "Extensions.GetDebugMode -> debug" });
            Assert.Equal(0, failed);
            Assert.Contains("DebugMode = False", output.ToString());
            // The guarded check itself: the licence stand-in grants no capability.
            Assert.False(Melmedex.Core.Components.Validation.Validator.Check(Addin.ANSYSLI_CAP_MELVIREN_ACT));
        }

        [Fact]
        public void AFeatureNoOneEnabledIsOff()
        {
            int failed = runner.Run(new[] { "Extensions.GetFeatureEnabled FeatureName=\"ACT.AdvancedDebug\" -> feature" });
            Assert.Equal(0, failed);
            Assert.Contains("Enabled = False", output.ToString());
        }

        /// <summary>A user folder whose ACT/extensions holds the scripted extension Hello, and a project file saved there.</summary>
        private string OpenProjectWithExtensions(params string[] lines)
        {
            string folder = Path.Combine(Path.GetTempPath(), "p088-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "ACT", "extensions", "Hello"));
            File.WriteAllText(Path.Combine(folder, "ACT", "extensions", "Hello.xml"),
                "<extension version=\"1\" minorversion=\"0\" name=\"Hello\"><guid shortid=\"Hello\">3A7C0E52-5E0B-4C43-9F2B-6D1C2E8A4B11</guid>" +
                "<script src=\"main.py\" /><interface context=\"Project\" /></extension>");
            File.WriteAllText(Path.Combine(folder, "ACT", "extensions", "Hello", "main.py"), "greeting = 'Hello'\n");
            string project = Path.Combine(folder, "p.wbpj");
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
            try
            {
                // Opening the project sets the add-in up for it (ProjectReplaced2): it reads the extensions of the user folder.
                var all = new System.Collections.Generic.List<string> { "Project.Save FilePath=" + project + " Overwrite=true", "Project.Open FilePath=" + project };
                all.AddRange(lines);
                runner.Run(all.ToArray());
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", null);
            }
            return folder;
        }

        [Fact]
        public void AnOpenedProjectLoadsAndUnloadsTheExtensionsOfTheUserFolder()
        {
            OpenProjectWithExtensions("Extensions.LoadExtension Id=\"Hello\"", "Extensions.UnloadExtension Id=\"Hello\"",
                "Extensions.LoadExtension Id=\"Hello\"", "Extensions.LoadExtension Id=\"Nope\"");
            string text = output.ToString();
            // Only the extension no folder holds fails.
            Assert.DoesNotContain("error at line 3", text);
            Assert.DoesNotContain("error at line 5", text);
            Assert.Contains("error at line 6: Extensions.LoadExtension Id=\"Nope\"", text);
            Assert.Contains("Unable to find extension.", text);
        }

        [Fact]
        public void TheOpenedProjectIsRemoteControlledOverRemotingOnThisMachine()
        {
            OpenProjectWithExtensions();
            // The add-in's remoting server writes its port where other programs of this machine read it.
            string portFile = Path.Combine(Path.GetTempPath(), "OBRITEC_" + Process.GetCurrentProcess().Id + ".port");
            int port = int.Parse(File.ReadAllText(portFile).Trim());
            var services = (IQCServices)Activator.GetObject(typeof(IQCServices), "tcp://127.0.0.1:" + port + "/QCServices.rem");

            services.SynchronizeLogCommand(SynchronizeAction.Clear, LogStatus.Ok, "");
            services.SynchronizeLogCommand(SynchronizeAction.Append, LogStatus.Ok, "sent from another program");
            Assert.Contains("sent from another program", services.SynchronizeLogCommand(SynchronizeAction.Get, LogStatus.Ok, "1000"));
            // The licence check stands behind the remote query too.
            Assert.False(services.GetDebugModeQuery());
            services.ReloadExtensionsCommand();
        }

        [Fact]
        public void TheExtensionsMenuListsTheExtensionsAndRefusesTheLicensedEntries()
        {
            OpenProjectWithExtensions("Extensions.LoadExtension Id=\"Hello\"",
                // The manager shows the extension (its row is right-clicked) and unloads it from the row's menu.
                "gui \"Manage Extensions...\" answer=\"select=Hello (menu);menu=Unload;Close\"",
                "gui \"Build Binary Extension...\"", "gui \"Open App Builder\"");
            string text = output.ToString();
            Assert.DoesNotContain("error at line 4", text);
            // Both need the ACT licence, which the licence check refuses: the menu does not offer them.
            Assert.Contains("error at line 5: gui \"Build Binary Extension...\"", text);
            Assert.Contains("error at line 6: gui \"Open App Builder\"", text);
        }
    }
}
