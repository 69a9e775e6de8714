/*
 * Runs the launcher under mono as a separate process and checks what it does through what it
 * prints, the files its extension writes and a WebSocket conversation. Each test instance gets its
 * own temporary folder. The constructor writes into it an extension that logs to log.txt, and
 * MELMEDEX_USERDATA points the launcher at that folder. Start builds the process, Run drains both
 * output streams and waits for the exit, and Log reads what the extension wrote. The WebSocket
 * test uses FreePort, Connect, Send and Receive in that order, and it waits for the launcher's
 * load message before it sends any request.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Melmedex.Tests.P076
{
    /// <summary>
    /// The ACT launcher (Melmedex.ACT.AppLauncher.exe), started as a program with its command
    /// line, on a user folder of its own (MELMEDEX_USERDATA) that holds the test's extensions.
    /// </summary>
    public class LauncherTests : IDisposable
    {
        /// <summary>
        /// A new GUID in "N" format (32 hex digits, no hyphens) gives each test instance a folder
        /// no other test shares.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p076-" + Guid.NewGuid().ToString("N"));

        public LauncherTests()
        {
            // An extension loaded at start with two applications: Greeter ends as soon as it has
            // started, Waiter runs until it is stopped. Each writes what happens to it in the
            // test's folder.
            string extensions = Path.Combine(_folder, "userdata", "ACT", "extensions");
            // CreateDirectory also makes every missing parent, so userdata, ACT and extensions
            // exist before the descriptor is written beside Launch and main.py inside it.
            Directory.CreateDirectory(Path.Combine(extensions, "Launch"));
            // loadAsDefault makes the launcher load this extension at start. Greeter and Waiter
            // name classes of main.py, and the Sizing wizard's one step calls inputs_shown when it
            // refreshes.
            File.WriteAllText(Path.Combine(extensions, "Launch.xml"),
                "<extension version=\"1\" minorversion=\"0\" name=\"Launch\" loadAsDefault=\"true\">\n" +
                "  <guid>5d6cf3a4-2f51-4e38-9a43-3c0f1e2b7a10</guid>\n" +
                "  <author>Tests</author>\n" +
                "  <script src=\"main.py\" />\n" +
                "  <interface context=\"AppLauncher\" />\n" +
                "  <application name=\"Greeter\" version=\"1\" context=\"AppLauncher\" class=\"Greeter\" />\n" +
                "  <application name=\"Waiter\" version=\"1\" context=\"AppLauncher\" class=\"Waiter\" />\n" +
                "  <wizard name=\"Sizing\" caption=\"Sizing\" version=\"1\" context=\"AppLauncher\">\n" +
                "    <step name=\"Inputs\" caption=\"Inputs\" version=\"1\"><callbacks><onrefresh>inputs_shown</onrefresh></callbacks></step>\n" +
                "  </wizard>\n" +
                "</extension>\n");
            // The log path goes in as a Python raw string, so backslashes in it are not read as
            // escapes. Each doubled backslash in the C# text becomes a \n escape in the Python
            // source, so every log entry ends with one newline. Greeter reads the user variable
            // who and exits its own application, while Waiter only logs its start and its finish.
            File.WriteAllText(Path.Combine(extensions, "Launch", "main.py"),
                "import clr\n" +
                "clr.AddReference('Melmedex.ACT.AppLauncher')\n" +
                "from Melmedex.ACT.AppLauncher import UserDefineVariables\n" +
                "from System.IO import File\n" +
                "log = r'" + Path.Combine(_folder, "log.txt") + "'\n" +
                "class Greeter:\n" +
                "    def __init__(self, api, app):\n" +
                "        self.api = api\n" +
                "    def onapplicationstarted(self, app):\n" +
                "        File.AppendAllText(log, 'Greeter started for ' + str(UserDefineVariables.GetValue('who')) + '\\n')\n" +
                "        app.Exit()\n" +
                "class Waiter:\n" +
                "    def __init__(self, api, app):\n" +
                "        self.api = api\n" +
                "    def onapplicationstarted(self, app):\n" +
                "        File.AppendAllText(log, 'Waiter started\\n')\n" +
                "    def onapplicationfinished(self, app):\n" +
                "        File.AppendAllText(log, 'Waiter finished\\n')\n" +
                "def inputs_shown(step):\n" +
                "    File.AppendAllText(log, 'Sizing shows ' + step.Name + '\\n')\n");
        }

        private string Log
        {
            // Returns empty text until the script has written something, so polling loops can call
            // it before the file exists. Every read reopens the file and sees the entries appended
            // since the last read.
            get { string log = Path.Combine(_folder, "log.txt"); return File.Exists(log) ? File.ReadAllText(log) : ""; }
        }

        public void Dispose()
        {
            // The recursive delete takes the extension, the log, the preferences and any result
            // files with it.
            Directory.Delete(_folder, true);
        }

        private static string Launcher
        {
            // The launcher is looked for beside the test assembly, so the build must copy it
            // there.
            get { return Path.Combine(Path.GetDirectoryName(typeof(LauncherTests).Assembly.Location), "Melmedex.ACT.AppLauncher.exe"); }
        }

        private Process Start(string arguments)
        {
            // The launcher path is quoted because it may contain spaces. The arguments are
            // appended as given, so callers quote their own paths.
            var start = new ProcessStartInfo("mono", "\"" + Launcher + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // This makes the launcher load only the extension written here and keep its
            // preferences in this test's folder.
            start.EnvironmentVariables["MELMEDEX_USERDATA"] = Path.Combine(_folder, "userdata");
            // Output is redirected but not read here. Callers must drain both streams, either
            // through Run or through BeginOutputReadLine and BeginErrorReadLine, or the child can
            // block once a pipe fills.
            return Process.Start(start);
        }

        /// <summary>Runs the launcher to its end and returns what it printed.</summary>
        private string Run(string arguments)
        {
            using (Process launcher = Start(arguments))
            {
                // Standard error is read in the background while standard output is read on this
                // thread, so neither pipe can fill up and stall the launcher.
                var error = launcher.StandardError.ReadToEndAsync();
                string output = launcher.StandardOutput.ReadToEnd();
                // ReadToEnd returns only once the launcher closes its output. The 60-second wait
                // then bounds only the rest of its exit.
                Assert.True(launcher.WaitForExit(60000), "the launcher did not end");
                // Error text follows standard output, so the asserts find a line from either
                // stream.
                return output + error.Result;
            }
        }

        [Fact]
        public void ATestScriptRunsInTheDefaultScopeAndTheLauncherStopsAfterIt()
        {
            string result = Path.Combine(_folder, "result.txt");
            string script = Path.Combine(_folder, "test.py");
            File.WriteAllText(script,
                "from System.IO import File\n" +
                "answer = 6 * 7\n" +
                "File.WriteAllText(r'" + result + "', 'answer ' + str(answer))\n");

            // These flags ask the launcher to run the file as a test script and then stop on its
            // own.
            string output = Run("-batch -script_test \"" + script + "\" -stop_after_script");

            // The launcher echoes the script's path as it starts it.
            Assert.Contains("Test File : " + script, output);
            // 6 * 7 gives 42, so the file holds "answer 42" only if the script ran to its end.
            Assert.Equal("answer 42", File.ReadAllText(result));
        }

        [Fact]
        public void AFailingTestScriptIsLoggedAndTheLauncherStillStops()
        {
            string script = Path.Combine(_folder, "failing.py");
            File.WriteAllText(script, "raise Exception('no luck')\n");

            // The exception's message must appear at the end of the launcher's error line, and the
            // launcher must still exit within Run's wait.
            string output = Run("-batch -script_test \"" + script + "\" -stop_after_script");

            Assert.Contains("error while excecuting test script : " + script + " : no luck", output);
        }

        [Fact]
        public void AnApplicationNamedOnTheCommandLineRunsWithTheUserVariables()
        {
            // -D sets the user variable who to world, which Greeter reads through
            // UserDefineVariables. Greeter calls app.Exit itself, so this run needs no script to
            // end.
            string output = Run("-batch -application Greeter -D who=world");

            // Exact equality means Greeter started once and nothing else wrote to the log.
            Assert.Equal("Greeter started for world\n", Log);
        }

        [Fact]
        public void AWizardNamedOnTheCommandLineOpensOnItsFirstStep()
        {
            string script = Path.Combine(_folder, "quit.py");
            File.WriteAllText(script, "answer = 42\n");

            // Sizing names the wizard here. The trivial script only gives the launcher something
            // to finish, so that it stops.
            Run("-nosg -application Sizing -script_test \"" + script + "\" -stop_after_script");

            // Only the first step's onrefresh ran, and it ran once.
            Assert.Equal("Sizing shows Inputs\n", Log);
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port. The listener is stopped at once so
            // that the launcher can bind the port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Connects to the launcher's main service once it listens.</summary>
        private static ClientWebSocket Connect(int port)
        {
            // The launcher may not be listening yet, so Connect retries every 200 ms for up to 60
            // seconds and then rethrows the last failure.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (true)
            {
                // A ClientWebSocket can connect only once, so every attempt needs a new one.
                var socket = new ClientWebSocket();
                try
                {
                    // Wait wraps a failed connection in an AggregateException, which is what the
                    // catch expects.
                    socket.ConnectAsync(new Uri("ws://127.0.0.1:" + port + "/ACT/MainService"), CancellationToken.None).Wait();
                    return socket;
                }
                catch (AggregateException)
                {
                    socket.Dispose();
                    if (DateTime.Now > end)
                        throw;
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>A request of the client, as the page's script sends it to the Application sub-service.</summary>
        private static void Send(ClientWebSocket socket, string request, string application = null)
        {
            // The $type fields name the .NET types the message stands for. ApplicationName is
            // added only when one is given, so Send(socket, "Start", "Greeter") ends in
            // "Request":"Start","ApplicationName":"Greeter"}}, while Stop and Exit carry only the
            // request. Both values go in unescaped, so they must not contain quotes.
            string message =
                "{\"$type\":\"Melmedex.ACT.Core.UI.ServiceWebObject, Melmedex.ACT.Core\",\"Service\":\"Application\",\"Obj\":" +
                "{\"$type\":\"Melmedex.ACT.AppLauncher.AppWebObject, Melmedex.ACT.AppLauncher\",\"Request\":\"" + request + "\"" +
                (application != null ? ",\"ApplicationName\":\"" + application + "\"" : "") + "}}";
            // The whole request goes out as one text frame, marked as the end of its message.
            socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
        }

        private static string Receive(ClientWebSocket socket)
        {
            // A message longer than 64 KiB arrives over several receives, and the loop appends
            // each chunk until EndOfMessage.
            var buffer = new byte[65536];
            var text = new StringBuilder();
            WebSocketReceiveResult result;
            do
            {
                var receive = socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                // Each receive is bounded, so a silent launcher fails the test instead of hanging
                // it.
                Assert.True(receive.Wait(60000), "no message from the launcher");
                result = receive.Result;
                text.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
            } while (!result.EndOfMessage);
            return text.ToString();
        }

        [Fact]
        public void AWebSocketClientStartsAndStopsApplicationsAndEndsTheLauncher()
        {
            int port = FreePort();
            using (Process launcher = Start("-ekm -port " + port + " -name Client"))
            {
                try
                {
                    // Requests name applications of extensions the launcher loads after it
                    // listens: the client waits until the extension is loaded.
                    var loaded = new ManualResetEventSlim();
                    // Lines arrive on another thread, and the handler only sets the event. Reading
                    // asynchronously also keeps both pipes drained for the rest of the test.
                    launcher.OutputDataReceived += (sender, line) =>
                    {
                        if (line.Data != null && line.Data.Contains("Extension Launch loaded for context AppLauncher"))
                            loaded.Set();
                    };
                    launcher.BeginOutputReadLine();
                    launcher.BeginErrorReadLine();
                    // Without this wait, a Start could name an application whose extension is not
                    // loaded yet.
                    Assert.True(loaded.Wait(60000), "the launcher did not load the extension");

                    using (ClientWebSocket socket = Connect(port))
                    {
                        // An application that ends by itself: the client is told with a Stop.
                        Send(socket, "Start", "Greeter");
                        // Greeter exits inside onapplicationstarted, so the next message from the
                        // launcher must be the Application service's Stop.
                        string message = Receive(socket);
                        Assert.Contains("\"Service\":\"Application\"", message);
                        Assert.Contains("\"Request\":\"Stop\"", message);
                        Assert.StartsWith("Greeter started", Log);

                        // An application the client stops.
                        Send(socket, "Start", "Waiter");
                        // One 30-second deadline covers both polling loops below.
                        DateTime end = DateTime.Now.AddSeconds(30);
                        while (!Log.Contains("Waiter started") && DateTime.Now < end)
                            Thread.Sleep(100);
                        // Stop names no application. The test expects it to stop Waiter, which is
                        // the one running, so that Waiter logs its finish.
                        Send(socket, "Stop");
                        while (!Log.Contains("Waiter finished") && DateTime.Now < end)
                            Thread.Sleep(100);
                        // This is checked after the loop because the loop also ends when the
                        // deadline passes.
                        Assert.Contains("Waiter finished", Log);

                        Send(socket, "Exit");
                        Assert.True(launcher.WaitForExit(30000), "the launcher did not end on Exit");
                    }
                }
                finally
                {
                    // Killing the launcher in finally means a failed assert does not leave it
                    // running. HasExited is checked first because Kill can throw on a process that
                    // has already ended.
                    if (!launcher.HasExited)
                        launcher.Kill();
                }
            }
        }

        [Fact]
        public void TheDesktopWindowComesBackWhereTheLastSessionLeftIt()
        {
            // The launcher keeps its window preferences in this file under the test's user folder.
            string preferences = Path.Combine(_folder, "userdata", "ACT", "preferences", "AppLauncher.xml");
            string script = Path.Combine(_folder, "quit.py");
            File.WriteAllText(script, "answer = 42\n");
            // Both sessions use the same flags. The script only gives each session something to
            // finish, so that it stops.
            string desktop = "-nosg -log -dACT -script_test \"" + script + "\" -stop_after_script";

            // A first session keeps the window's state, place and size in the preferences.
            Run(desktop);
            // With no preferences before it, the first session writes X 50 and width 1000.
            string first = File.ReadAllText(preferences);
            Assert.Contains("<LocationX>50</LocationX>", first);
            Assert.Contains("<SizeW>1000</SizeW>", first);

            // The next one opens the window where the preferences say, and keeps it there.
            File.WriteAllText(preferences, first.Replace("<LocationX>50</LocationX>", "<LocationX>120</LocationX>")
                .Replace("<SizeW>1000</SizeW>", "<SizeW>640</SizeW>"));
            Run(desktop);
            string second = File.ReadAllText(preferences);
            Assert.Contains("<LocationX>120</LocationX>", second);
            Assert.Contains("<SizeW>640</SizeW>", second);
            // The window state written back must also be Normal.
            Assert.Contains("<WindowState>Normal</WindowState>", second);
        }
    }
}
