/*
 * Plays the solver's end of the communicator's socket link. It writes a shell-script launcher that
 * only records its process id and sleeps, starts the client on a background task, reads the port
 * from the launch arguments, connects, and sends tagged messages whose effects on the setup cell
 * are checked: file lists, framework commands, events and the busy state. KillProcesses must then
 * end the launcher process and detach the communicator. The test depends on sh, chmod and /proc,
 * so it needs a Unix-like system.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Fluent.Cortex;
using Melmedex.Fluent.Data;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P047
{
    /// <summary>
    /// The test answers in the solver's place: the launcher it installs only records its process id
    /// and waits, and the test connects to the communicator and sends the solver's messages.
    /// </summary>
    public class SolverMessagesTests
    {
        /// <summary>
        /// Writes the raw ASCII bytes with no length prefix or separator, so message boundaries are
        /// carried only by the tags.
        /// </summary>
        private static void Send(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        [Fact]
        public void TheSolversMessagesReachTheCellAndKillingItEndsTheSession()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string launcher = Path.Combine(Directory.CreateDirectory(Path.Combine(root, "bin")).FullName, "fluent");
            // $$ is the shell's process id, written to the script path plus ".pid"; exec replaces
            // the shell with sleep under that same id, which is the process killed later.
            File.WriteAllText(launcher, "#!/bin/sh\necho $$ > \"$0.pid\"\nexec sleep 60\n");
            Process.Start("chmod", "+x " + launcher).WaitForExit();
            StringWriter output = new StringWriter();
            JournalRunner runner = FluentJobTests.Start(output, root);
            runner.Run(new[] { "Fluent.CreateSetup Name=Setup -> setup" });
            SetupData setup = FluentJobTests.Setup(runner.Session.Project);
            FluentCommunicator communicator = new FluentCommunicator(setup, runner.Session.CommandManager.RootContext);

            // The start runs on a task because start.Result is read only after the ready message
            // has been sent.
            Task<bool> start = Task.Run(() => communicator.StartClient(true, LauncherEditMode.DoNotShowEditor, true, null, new List<string>(), null));
            var clock = Stopwatch.StartNew();
            // Polls every 50 ms until the pid file has content, the start has finished, or 60
            // seconds have passed.
            while ((!File.Exists(launcher + ".pid") || File.ReadAllText(launcher + ".pid").Trim().Length == 0) && !start.IsCompleted
                && clock.Elapsed < TimeSpan.FromSeconds(60)) Thread.Sleep(50);
            string pid = File.ReadAllText(launcher + ".pid").Trim();
            // The argument has the form "-cmd-port:PORT:HOST"; splitting on ':' puts the port at
            // index 1 and the host at index 2.
            string[] address = communicator.LaunchInfo.AppArguments.ToString().Split(' ').First(a => a.StartsWith("-cmd-port:")).Split(':');
            // Two connections are opened to the same port; every send below goes over the first.
            using (TcpClient command = new TcpClient(address[2], int.Parse(address[1])))
            using (TcpClient messages = new TcpClient(address[2], int.Parse(address[1])))
            {
                NetworkStream stream = command.GetStream();
                // The pid and ready messages let StartClient return true with that process id.
                Send(stream, "<pid>" + pid + "</pid><ready>#t</ready>");
                Assert.True(start.Result);
                Assert.Equal(int.Parse(pid), communicator.GetCortexProcessId);

                // A file list is read up to its first missing index.
                Send(stream, "<EditorBusy>true</EditorBusy><filelist><type>FluentCase</type><file1>/tmp/a.cas</file1><file2>/tmp/b.cas</file2><file4>/tmp/d.cas</file4></filelist>");
                // Waits up to 10000 ms for the message to be handled.
                Assert.True(setup.WaitForMessage(10000));
                // file3 is missing, so file4 is never read.
                Assert.Equal(new[] { "a.cas", "b.cas" }, setup.Files.Select(f => ((FileReference)runner.Session.Project.GetDataObject(f)).FileName));
                // The busy flag set to true makes CheckFluentBusy fail with
                // ApplicationBusyException.
                Assert.Equal(1, runner.Run(new[] { "Fluent.CheckFluentBusy Container=$setup" }));
                Assert.Contains("ApplicationBusyException", output.ToString());

                // A command message runs the framework command it names, with its other entries as arguments.
                Send(stream, "<command><message>Files.RegisterFile</message><FilePath>/tmp/c.dat</FilePath></command>");
                Assert.True(setup.WaitForMessage(10000));
                Assert.Contains(runner.Session.Project.FileManager.CurrentFiles, f => ((FileReference)runner.Session.Project.GetDataObject(f)).FileName == "c.dat");

                Send(stream, "<EditorBusy>false</EditorBusy><event><EventName>SolutionProgress</EventName><Iteration>5</Iteration></event>");
                Assert.True(setup.WaitForMessage(10000));
                // Event entries are kept as strings by key, so Iteration reads "5".
                Assert.Equal("5", setup.Events.Single()["Iteration"]);
                Assert.Equal(0, runner.Run(new[] { "Fluent.CheckFluentBusy Container=$setup" }));

                communicator.KillProcesses();
            }

            // On Linux, a missing /proc/<pid> folder means the process has ended.
            Assert.False(Directory.Exists("/proc/" + pid));
            Assert.False(communicator.IsEditorAlive);
            Assert.Equal(-1, communicator.GetCortexProcessId);
            Assert.Null(setup.Communicator);
        }
    }
}
