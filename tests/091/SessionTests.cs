using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net.Sockets;
using System.Threading;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P091
{
    public class SessionTests
    {
        [Fact]
        public void ACommandSentToTheSessionIsSavedWithItsProjectWhenTheSessionsAreClosed()
        {
            // CodeBase is a file URI, so its local path is taken before the directory is split
            // off.
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(SessionTests).Assembly.CodeBase).LocalPath);
            string launcher = Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "stubs", "ForteStandIn", "bin", "Debug", "reaction", "forte.linuxx8664", "bin", "forte.sh"));
            // A fresh GUID folder, in "N" format of 32 hex digits, keeps repeated runs from
            // sharing one project file.
            string folder = Path.Combine(Path.GetTempPath(), "forte-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string project = Path.Combine(folder, "ForteProject.ftsim");
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"Forte\" -> forte",
            }) == 0, output.ToString());
            Project model = runner.Session.Project;
            // `Single` throws when there are no containers of that type or more than one, so the
            // template must yield exactly one Forte setup container.
            DataContainerReference cell = model.GetContainers().Single(c => model.GetContainerType(c) == "Melmedex.ForteAddin.Addin:ForteSetupContainer");
            DataReference setup = model.GetDataReferencesByType(cell, "ForteSetupData")[0];

            // The session as the launch starts it, serving its project on the port kept in the cell: the first one from
            // 28900 up that no session answers on (outside the range the system hands out to this host's own sockets).
            int port = (int)typeof(Melmedex.ForteAddin.Addin).GetMethod("GetValidPort", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            var start = new ProcessStartInfo("/bin/sh", "\"" + launcher + "\" AMG \"-DLoadProject=" + project + "\" \"-DFORTE_SETUP_PORT=" + port + "\"") { UseShellExecute = false };
            using (Process session = Process.Start(start))
            {
                try
                {
                    // Polls at most 600 times, 100 ms apart, about 60 seconds in all. The loop
                    // stops early once the process has exited or the port accepts a connection.
                    for (int i = 0; i < 600 && !session.HasExited && !Answers(port); i++) Thread.Sleep(100);
                    Assert.False(session.HasExited, "the session ended at its start");
                    // The setup data is pointed at the session's port before the command is sent.
                    model.SetProperty(setup, "Portid", port);
                    model.SetProperty(setup, "IsSavedProject", true);

                    Assert.True(runner.Run(new[] { "SendCommand Container=$forte Command=set_engine_speed" }) == 0, output.ToString());
                    Melmedex.ForteAddin.Addin.exitForte(runner.Session.CommandManager.RootContext);

                    Assert.True(session.WaitForExit(20000), "the session did not exit");
                    Assert.Contains("set_engine_speed", File.ReadAllLines(project));
                }
                finally
                {
                    if (!session.HasExited) session.Kill();
                }
            }
        }

        /// <summary>
        /// Returns true when a loopback TCP connect succeeds; `using` closes the probe connection
        /// at once. A refused connection raises SocketException and gives false, while other
        /// exceptions propagate.
        /// </summary>
        private static bool Answers(int port)
        {
            try
            {
                using (var client = new TcpClient()) { client.Connect("127.0.0.1", port); }
                return true;
            }
            catch (SocketException) { return false; }
        }
    }
}
