using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P091
{
    public class RunTests
    {
        [Fact]
        public void ALaunchOfASavedProjectRunsTheSimulationToCompletionThenSavesAndClosesTheSession()
        {
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(RunTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("AWP_ROOT182", Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "ForteStandIn", "bin", "Debug")));
            try
            {
                var output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                Assert.True(runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=\"Forte\" -> forte",
                }) == 0, output.ToString());
                Project project = runner.Session.Project;

                // Behind the Meshing editor's licence check: a first launch had the ICE Solver Setup's settings saved
                // through the editor and left the session's project in the cell's folder.
                string folder = project.FileManager.GetAddinDirectoryPath(project.FileManager.DesignPointWorkDirectoryName, "SYS", "Forte", false);
                Directory.CreateDirectory(folder);
                File.WriteAllLines(Path.Combine(folder, "ForteProject.ftsim"), new[] { "set_engine_speed" });

                Assert.True(runner.Run(new[] { "LaunchForteSessionFresh Container=$forte Component=11" }) == 0, output.ToString());

                string run = Path.Combine(folder, "ForteProject.analysis", "Nominal");
                Assert.True(File.Exists(Path.Combine(run, "COMPLETE")), output.ToString());
                Assert.False(File.Exists(Path.Combine(run, "RUNNING")));
                DataContainerReference cell = project.GetContainers().Single(c => project.GetContainerType(c) == "Melmedex.ForteAddin.Addin:ForteSetupContainer");
                DataReference setup = project.GetDataReferencesByType(cell, "ForteSetupData")[0];
                Process session = Process.GetProcesses().FirstOrDefault(p => p.Id == (int)project.GetProperty(setup, "ProcessId"));
                Assert.True(session == null || session.WaitForExit(20000), "the session did not exit");
                // The session saved its project with the run it was given.
                Assert.Contains(File.ReadAllLines(Path.Combine(folder, "ForteProject.ftsim")), l => l.StartsWith("prepare_run", StringComparison.Ordinal));
            }
            finally
            {
                Environment.SetEnvironmentVariable("AWP_ROOT182", null);
            }
        }
    }
}
