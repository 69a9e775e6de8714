/*
 * Stands in for the ACT core's side of the browser process. It publishes a BrowserHost over a .NET
 * remoting TCP channel, starts the browser executable under mono with that port, and waits for the
 * browser to call RegisterController. The first test asks that controller for a panel, receives it
 * through BrowserContainer.AssociateBrowser, and checks the header of a snapshot file. The second
 * test checks that the browser ends when the shell that started it ends. The ManualResetEventSlim
 * fields let the test thread wait for calls that arrive on remoting threads.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Melmedex.ACT.Interfaces.System;
using Xunit;

namespace Melmedex.Tests.P077
{
    /// <summary>
    /// The ACT core's side of the browser: the host object the browser registers its controller
    /// with.
    /// </summary>
    public class BrowserHost : MarshalByRefObject, IACTBrowserHost
    {
        /// <summary>
        /// Set by RegisterController, which the browser calls over remoting on a channel thread,
        /// and waited on by the tests.
        /// </summary>
        public ManualResetEventSlim Registered = new ManualResetEventSlim();

        public IACTBrowserController Controller { get; private set; }

        /// <summary>
        /// A null lifetime service gives the object an unlimited lease, so remoting does not drop
        /// it while a test waits.
        /// </summary>
        public override object InitializeLifetimeService() => null;

        public void RegisterController(IACTBrowserController controller)
        {
            Controller = controller;
            Registered.Set();
        }
    }

    /// <summary>
    /// A window of the ACT core that shows a browser panel.
    /// </summary>
    public class BrowserContainer : MarshalByRefObject, IACTBrowserContainer
    {
        public readonly ManualResetEventSlim Associated = new ManualResetEventSlim();

        public IACTBrowser Browser { get; private set; }
        public long Child { get; private set; }
        public long Parent { get; private set; }

        public override object InitializeLifetimeService() => null;

        /// <summary>
        /// The values are stored as the browser sends them. The test expects parent to echo the
        /// value passed to CreateBrowser and child to be non-zero.
        /// </summary>
        public void AssociateBrowser(IACTBrowser browser, long child, long parent)
        {
            Browser = browser;
            Child = child;
            Parent = parent;
            Associated.Set();
        }
    }

    public class BrowserTests : IDisposable
    {
        /// <summary>
        /// Each test instance publishes its own host under a fixed URI, so Dispose must disconnect
        /// it before the next test publishes again.
        /// </summary>
        private readonly BrowserHost Host = new BrowserHost();
        private TcpChannel _channel;

        /// <summary>
        /// Publishes the host on a remoting channel of this process, as the ACT core's
        /// BrowserConnector does, and returns the port the browser is told.
        /// </summary>
        private int Publish()
        {
            // Port 0 lets the system pick the port. A channel name can be registered only once in
            // a process, which is why Dispose unregisters it.
            IDictionary props = new Hashtable { ["port"] = 0, ["name"] = "ACTBrowserContainer" };
            // At the Full filter level the server can deserialize object references sent to it,
            // such as the controller passed to RegisterController.
            var serverProvider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            _channel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), serverProvider);
            ChannelServices.RegisterChannel(_channel, false);
            // Publishes this existing instance under ACTBrowserContainer.rem, the URI the browser
            // reaches on the port.
            RemotingServices.Marshal(Host, "ACTBrowserContainer.rem", typeof(IACTBrowserHost));
            return new Uri(((ChannelDataStore)_channel.ChannelData).ChannelUris[0]).Port;
        }

        /// <summary>The channel and the published host are the process's: the ACT core's own browser takes them next.</summary>
        public void Dispose()
        {
            // Dispose also runs when Publish was never reached, and then there is nothing to
            // release.
            if (_channel == null) return;
            _channel.StopListening(null);
            RemotingServices.Disconnect(Host);
            ChannelServices.UnregisterChannel(_channel);
        }

        private static string BrowserExecutable
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(BrowserTests).Assembly.Location), "Melmedex.ACT.Browser.exe"); }
        }

        [Fact]
        public void ServesABrowserPanelToTheHostOverRemoting()
        {
            var host = Host;
            int port = Publish();
            Process browser = Process.Start(new ProcessStartInfo("mono", BrowserExecutable + " -port " + port) { UseShellExecute = false });
            try
            {
                Assert.True(host.Registered.Wait(30000), "the browser did not register");

                var container = new BrowserContainer();
                // The container is a MarshalByRefObject, so the browser gets a proxy and calls
                // AssociateBrowser back through this process's channel. The value 42 must come
                // back as Parent.
                host.Controller.CreateBrowser(container, "panel", 42);
                Assert.True(container.Associated.Wait(10000), "the panel was not handed to its container");
                Assert.Equal(42, container.Parent);
                Assert.NotEqual(0, container.Child);

                string snapshot = Path.Combine(Path.GetTempPath(), "p077-" + Guid.NewGuid().ToString("N") + ".ppm");
                // A size of 4 by 3 makes the snapshot's size line read "4 3".
                container.Browser.Resize(4, 3);
                container.Browser.NavigateTo("index.html", "localhost", 5000);
                container.Browser.TakeSnapshot(snapshot);
                // Waits up to about 10 seconds (100 × 100 ms) for the file, then 200 ms more
                // before reading it, so the writer can finish.
                for (int wait = 0; wait < 100 && !File.Exists(snapshot); wait++)
                {
                    Thread.Sleep(100);
                }
                Thread.Sleep(200);
                // As in a PPM header, the first line is the format line, the second is a comment
                // naming the page and socket, and the third is the width and height.
                string[] header = File.ReadAllText(snapshot).Split('\n');
                File.Delete(snapshot);
                Assert.Equal("# index.html (socket localhost:5000)", header[1]);
                Assert.Equal("4 3", header[2]);
            }
            finally
            {
                if (!browser.HasExited)
                {
                    browser.Kill();
                }
            }
        }

        [Fact]
        public void EndsWhenTheProgramThatStartedItEnds()
        {
            var host = Host;
            int port = Publish();
            // A short-lived parent: a shell that starts the browser, prints its id and waits a little.
            string command = "mono '" + BrowserExecutable + "' -port " + port + " & echo $!; sleep 3";
            var parent = Process.Start(new ProcessStartInfo("sh", "-c \"" + command + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            int browserId = int.Parse(parent.StandardOutput.ReadLine());
            // The browser is looked up by id because it is the shell's child, not a child of this
            // process.
            Process browser = Process.GetProcessById(browserId);
            try
            {
                Assert.True(host.Registered.Wait(30000), "the browser did not register");
                // The parent ends after its sleep, and from then on the browser has to notice that
                // it is gone.
                Assert.True(parent.WaitForExit(10000));
                // Not a child of this process: Mono only tells whether it has exited.
                for (int wait = 0; wait < 100 && !browser.HasExited; wait++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(browser.HasExited, "the browser outlived its parent");
            }
            finally
            {
                if (!browser.HasExited)
                {
                    browser.Kill();
                }
            }
        }
    }
}
