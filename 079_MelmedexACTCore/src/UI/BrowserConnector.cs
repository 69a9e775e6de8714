/*
 * Starts one shared browser process and talks to it over a local .NET Remoting TCP channel, then
 * embeds each browser window it creates into a host window. The static part registers a channel on
 * a port the OS picks and publishes one shared BrowserHost object. It then launches the browser
 * executable with that port and waits until the host is marked Registered. Each instance's
 * constructor starts that process if needed and asks the host's controller to create a browser,
 * passing itself as the container. It then waits for the AssociateBrowser callback before
 * reparenting and sizing the child window. StopBrowserExecutable resets all static state so a
 * later start begins fresh.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Utilities;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;


namespace Melmedex.ACT.Core.UI
{
    public class BrowserConnector : ACTMarshalByRefObject, IACTBrowserContainer, IBrowser, IDisposable
    {
        private static IACTBrowserController _controller;
        private static int _serverPort;
        private static TcpChannel _serverChannel;
        /// <summary>
        /// Holds the reference returned when the host is published; cleared on stop.
        /// </summary>
        private static ObjRef _remoteRef;

        /// <summary>
        /// One host object shared by every connector; the browser process registers with it, and
        /// StopBrowserExecutable replaces it so Registered starts false again.
        /// </summary>
        static BrowserHost _browserHost = new BrowserHost();
        protected static Process _process = null;
        public static void StartBrowserExecutable()
        {
            // Only one browser process is tracked; while one is, further calls do nothing.
            if (_process != null) return;

            IDictionary props = new Hashtable();
            // Port 0 makes the OS choose a free port; the real port is read back from
            // ChannelUris[0] below.
            props["port"] = 0;
            props["name"] = "ACTBrowserContainer";
            // Makes the channel refuse requests coming from other computers.
            props["rejectRemoteRequests"] = true;

            BinaryServerFormatterSinkProvider serverProvider =
                new BinaryServerFormatterSinkProvider();
            // Full filtering lets the formatter accept object references as arguments, such as
            // this connector passed to CreateBrowser.
            serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
            BinaryClientFormatterSinkProvider clientProvider =
                new BinaryClientFormatterSinkProvider();
            TcpChannel channel = new TcpChannel(props, clientProvider, serverProvider);
            // Register the channel.
            ChannelServices.RegisterChannel(channel, false);
            ChannelDataStore channelData = (ChannelDataStore)channel.ChannelData;
            Uri uri = new Uri(channelData.ChannelUris[0]);

            _serverPort = uri.Port;
            _serverChannel = channel;

            String channelUrl = String.Format("tcp://localhost:{0}/ACTBrowserContainer.rem", _serverPort);
            Uri _uri = new Uri(channelUrl);
            // The URL is built only to take its path: "/ACTBrowserContainer.rem", whose leading
            // slash Substring removes to give the object URI.
            String _name = _uri.LocalPath;

            _remoteRef = RemotingServices.Marshal(_browserHost, _name.Substring(1, _name.Length - 1), typeof(IACTBrowserHost));

            string sourceFolder = Path.GetDirectoryName(typeof(BrowserConnector).Assembly.Location);
            string arguments = String.Format("-port {0}", _serverPort);

            String fileName;
            String launchExecutableFileName;
            String executableFilename = Path.Combine(sourceFolder, "Melmedex.ACT.Browser.exe");
            // On Unix the executable is run through mono, with its quoted path placed before the
            // port argument.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                launchExecutableFileName = "mono";
                fileName = String.Format("\"{0}\" {1}", executableFilename, arguments);
            }
            else
            {
                launchExecutableFileName = executableFilename;
                fileName = arguments;
            }
            
            _process = Process.Start(new ProcessStartInfo(launchExecutableFileName, fileName)
            {
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            });

            // Polls every 10 ms until the browser process marks the host Registered or the process
            // exits.
            while (!_browserHost.Registered && !_process.HasExited)
            {
                Thread.Sleep(10);
            }

            // The process exited first, so the channel and state are torn down, letting a later
            // call retry, before throwing.
            if (!_browserHost.Registered)
            {
                StopBrowserExecutable();
                throw new InvalidOperationException("Browser process exited before registering.");
            }
        }

        public static void StopBrowserExecutable()
        {
            if (_process == null) return;

            // Close is only requested from a process still running.
            if (!_process.HasExited)
            {
                _browserHost.Controller.Close();
            }

            _process = null;
            _browserHost.Registered = false;

            if (_serverChannel != null)
            {
                // The listener is stopped, the host disconnected and the channel unregistered so
                // the same channel name can be registered by the next start.
                _serverChannel.StopListening(null);
                RemotingServices.Disconnect(_browserHost);
                ChannelServices.UnregisterChannel(_serverChannel);
                _serverChannel = null;
            }
            _remoteRef = null;
            _browserHost = new BrowserHost();
        }

        #region Fields
        
        /// <summary>
        /// Starts true so Dispose does nothing if the constructor throws; it is set false only as
        /// the constructor's last step.
        /// </summary>
        protected bool _disposed = true;

        private bool _associated;
        private long _child;

        /// <summary>
        /// Guards _associated, which the remoting callback writes while the constructor polls it.
        /// </summary>
        private object _lockKey = new object();
        private long _parent;
        private Action _setParentAction;
        protected string _name;
        protected ApplicationAPI _application;
        #endregion

        #region Constructors
        public BrowserConnector(ApplicationAPI application, string name, long hwnd)
        {
            if (_process == null) StartBrowserExecutable();
            
            _application = application;
            _name = name;
            HWnd = hwnd;

            long target = hwnd;

            // Under LinuxMainWin the browser is parented to the X window behind hwnd rather than
            // to hwnd itself.
            if (application.GetUIType() == ApplicationUIType.LinuxMainWin)
            {
                target = MainWinHelpers.MwGetParentXWindow(hwnd);
            }

            // The browser process answers by calling AssociateBrowser on this object.
            _browserHost.Controller.CreateBrowser(this, name, target);

            while (!Associated && !_process.HasExited)
            {
                Thread.Sleep(10);
            }

            if (!Associated)
                throw new InvalidOperationException("Browser process exited before associating.");

            // Once associated, the child is embedded: on Linux it is unmapped and associated with
            // HWnd; under WinMFC it is reparented into _parent. ResizeContainer then fits it to
            // the client area.
            if (_application.GetUIType() == ApplicationUIType.LinuxMainWin)
            {
                var display = MainWinHelpers.MwGetXDisplay();
                XLibHelpers.XUnmapWindow(display, (IntPtr)_child);
                MainWinHelpers.MwAssociateXWindow((IntPtr) HWnd, (IntPtr)_child);
                Browser.Resize(-1, -1);
                ResizeContainer();
            }
            else if (_application.GetUIType() == ApplicationUIType.WinMFC)
            {
                WinHelpers.SetParent((IntPtr)_child, (IntPtr)_parent);
                Browser.Resize(-1, -1);
                ResizeContainer();
            }

            _disposed = false;
        }
        #endregion 

        /// <summary>
        /// Associated is set last, so when the constructor's wait loop sees it, Browser, _child and
        /// _parent are already assigned.
        /// </summary>
        public void AssociateBrowser(IACTBrowser browser, long child, long parent)
        {
            Browser = browser;
            _child = child;
            _parent = parent;
            Associated = true;
        }

        /// <summary>
        /// Size comes from the client rectangle, e.g. left 0, right 800, top 0, bottom 600 gives
        /// 800 by 600; for other UI types the rectangle stays zero and the browser gets 0 by 0.
        /// </summary>
        public void ResizeContainer()
        {
            int clWidth, clHeight;
            RECT rcClient = new RECT();
            if (_application.GetUIType() == ApplicationUIType.LinuxMainWin)
            {
                MainWinHelpers.GetClientRect((IntPtr) HWnd, out rcClient);
            }
            else if (_application.GetUIType() == ApplicationUIType.WinMFC)
            {
                WinHelpers.GetClientRect((IntPtr) HWnd, out rcClient);
            }

            clWidth = rcClient.right - rcClient.left;
            clHeight = rcClient.bottom - rcClient.top;
            Browser.Resize(clWidth, clHeight);
        }
        
        #region Properties
        
        public bool Associated
        {
            get
            {
                var locked = false;
                try
                {
                    Monitor.Enter(_lockKey, ref locked);
                    return _associated;
                }
                finally
                {
                    if (locked)
                        Monitor.Exit(_lockKey);
                }
            }
            set
            {
                var locked = false;
                try
                {
                    Monitor.Enter(_lockKey, ref locked);
                    _associated = value;
                }
                finally
                {
                    if (locked)
                        Monitor.Exit(_lockKey);
                }
            }
        }

        public long HWnd { get; set; }
        public long MainWin { get; set; }
        public IACTBrowser Browser { get; set; }
        #endregion

        #region Methods
        public void NavigateToPage(string page, string args)
        {
            string SocketName = "";
            int port = 0;

            // For "ACTSocketName=abc&ACTPort=5000" this yields "abc" and 5000. Pieces without
            // exactly one '=' are skipped, and later duplicates overwrite earlier ones. Missing
            // keys leave "" and 0, and a non-numeric port makes int.Parse throw.
            string[] parArray = args.Split(new Char[] { '&' });

            foreach (string s in parArray)
            {
                string[] parts = s.Split(new Char[] { '=' });
                if (parts.Count() == 2)
                {
                    if (parts[0] == "ACTSocketName")
                        SocketName = parts[1];

                    if (parts[0] == "ACTPort")
                        port = int.Parse(parts[1]);
                }
            }
            Browser.NavigateTo(page, SocketName, port);
        }

        public void TakeSnapshot(string filename)
        {
            Browser.TakeSnapshot(filename);
        }
        public void Dispose()
        {
            if (_disposed) return;
            // The browser is closed remotely only while a process is tracked.
            if (_process != null) Browser.Close();

            _disposed = true;
        }
        /// <summary>
        /// Runs Dispose when the object is collected without an explicit Dispose call.
        /// </summary>
        ~BrowserConnector()
        {
            Dispose();
        }
        #endregion
    }

}
