/*
 * Connects this process to a main host process over .NET Remoting and exposes the resulting
 * IQCServices proxy to the rest of the context. Initialize finds the host's process id by walking
 * up the parent-process chain, or falls back to the id given to SetMainACTProcessId, which must
 * therefore be called before Initialize when the ancestor search fails. It then reads a TCP port
 * from a temp file named after that id, opens a two-way TCP channel and connects the proxy, then
 * sends logging through the host, sets the language and rebuilds the extension manager.
 * StartApplication and DoDispose register and unregister this context with the host under the same
 * name-and-pid key, and DoDispose runs from either Dispose or the finalizer.
 */
namespace Melmedex.ACT.Core
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using Melmedex.ACT.Core.Application;

    using Melmedex.ACT.Core.Messages;
    using Melmedex.ACT.Interop;
    using Melmedex.Core.Locale;
    using Melmedex.Utilities;

    using IExtensionDefinition = Melmedex.ACT.Interop.IExtensionDefinition;
    using IFormatter = System.Runtime.Serialization.IFormatter;
    using Log = Melmedex.ACT.Core.Messages.Log;

    public class RemoteApplicationContext : ApplicationContext, IDisposable
    {
        public override void StartApplication()
        {
            base.StartApplication();

            // The key is the context name plus this process's id, for example "Name_4812", so
            // several remote processes with the same context name stay distinct; DoDispose builds
            // the identical key to unregister.
            int processId = Process.GetCurrentProcess().Id;
            _refExtAPI = ApplicationAPI.GetExtensionApi(null);
            // In this class Services is only set by a successful Initialize, so registration
            // happens only if Initialize connected before this runs.
            if (_refExtAPI != null && Services != null)
            {
                Services.RegisterRemoteApplication(this.Name + "_" + processId.ToString(), _refExtAPI);
            }

        }
        public IQCServices Services { get; protected set; }

        public RemoteApplicationContext()
        {
            Services = null;
        }

        public new RemoteManager Manager => (RemoteManager)base.Manager;

        /// <summary>
        /// Each read is a remote call to the host; with no connection it is simply false.
        /// </summary>
        public override bool DebugMode =>
            Services != null ? Services.GetDebugModeQuery() : false;

        /// <summary>
        /// -1 means "unknown"; Initialize refuses to continue while it still holds -1.
        /// </summary>
        private int _mainProcessId = -1;

        /// <summary>
        /// Exceptions are swallowed because an exception escaping a finalizer would end the
        /// process, and the remote host may already be gone at this point.
        /// </summary>
        ~RemoteApplicationContext()
        {
            if (!this._disposed)
            {
                try
                {
                    this.DoDispose();
                }
                catch (Exception)
                {
                }
            }
        }

        private bool _disposed;

        private System.Runtime.Remoting.Channels.Tcp.TcpChannel _ipcChannel;

        private ExtensionAPI _refExtAPI;

        public void SetMainACTProcessId(int processId)
        {
            _mainProcessId = processId;
        }

        private static Process GetParentProcess(Process p)
        {
            Process res;
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                res = GetParentProcessLinux(p);
            }
            else
            {
                res = GetParentProcessWindows(p);
            }
            return res;
        }

        private static Process GetParentProcessWindows(Process process)
        {
            return WindowsProcessHelper.GetParentProcess(process);
        }

        /// <summary>
        /// A /proc/&lt;pid&gt;/status line looks like "PPid:\t1234"; Split() with no arguments
        /// splits on whitespace, so element 1 is "1234". A parent id of 0 means no parent and
        /// returns null, which ends the ancestor walk, as does a file with no PPid line.
        /// </summary>
        private static Process GetParentProcessLinux(Process process)
        {
            Process parentProcess = null;
            StreamReader file = new StreamReader($"/proc/{process.Id}/status");
            string currentLine = "";
            while ((currentLine = file.ReadLine()) != null)
            {
                if (currentLine.StartsWith("PPid:"))
                {
                    int parentPid = Convert.ToInt32(currentLine.Split()[1].Trim());
                    if (parentPid == 0)
                    {
                        file.Close();
                        return null;
                    }
                    parentProcess = Process.GetProcessById(parentPid);
                    break;
                }
            }
            file.Close();
            return parentProcess;
        }

        /// <summary>
        /// On Unix this is the first whitespace-delimited token of /proc/&lt;pid&gt;/cmdline, which
        /// starts with the executable path; GetWBProcessId only checks whether the name appears
        /// somewhere in it, so a full path works as well as a bare name.
        /// </summary>
        private static string GetProcessName(Process p)
        {
            string processName = "";
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                processName = p.ProcessName;
            }
            else
            {
                StreamReader file = new StreamReader($"/proc/{p.Id}/cmdline");
                processName = file.ReadToEnd().Split()[0].Trim();
                file.Close();
            }
            return processName;
        }

        /// <summary>
        /// Returns the id of the nearest ancestor whose lowercased name contains a fixed substring,
        /// or -1 when the walk reaches a process without a parent first. The visited set stops the
        /// loop if the parent chain ever repeats an id.
        /// </summary>
        public static int GetWBProcessId()
        {
            Melmedex.Utilities.Collections.Set<int> visited = new Melmedex.Utilities.Collections.Set<int>();
            int result = -1;
            // search ansysfw.exe process in the ancestors of the calling process
            for (Process p = GetParentProcess(Process.GetCurrentProcess()); p != null; p = GetParentProcess(p))
            {
                if (visited.Contains(p.Id))
                {
                    // p can't be null here
                    // Otherwise, there is a cycle into processes ancestors. It's not normal
                    break;
                }
                visited.Add(p.Id);
                string processName = GetProcessName(p);
                if (processName.ToLower().Contains("ansysfw"))
                {
                    result = p.Id;
                    break;
                }
            }
            return result;
        }

        public override void Initialize(Manager manager, ApplicationAPI api)
        {
            base.Initialize(manager, api);

            Log.Stream = new ConsoleLogStream();
            Log.Formatter = new HtmlLogFormatter();

            // An ancestor found here takes precedence over any id set earlier through
            // SetMainACTProcessId.
            int processId = GetWBProcessId();
            if (processId != -1)
            {
                _mainProcessId = processId;
            }

            // Initialized is set to false before throwing, so the failed context is not left
            // marked as initialized.
            if (_mainProcessId == -1)
            {
                Initialized = false;
                string message = Message.Format("The main process Id of ACT has not been initialized. The SetMainACTProcessId function should be called before Initialization.");
                throw new Exception(message);
            }

            string tmpPath = ApplicationConfiguration.DefaultConfiguration.GetTempPath();

            // For host id 1234 this is "<temp>/<prefix>_1234.port"; the host is expected to write
            // its listening port on the first line.
            string tempFile = $"{tmpPath}{Path.DirectorySeparatorChar}OBRITEC_{_mainProcessId}.port";

            // Without the port file the method returns quietly with Services still null, so
            // DebugMode is false, StartApplication registers nothing and RemoteManager leaves its
            // extension manager empty.
            if (!File.Exists(tempFile)) { return; }

            var sr = new StreamReader(tempFile);
            var port = sr.ReadLine();
            sr.Close();
            // int.Parse throws if the first line is not a number, and throws ArgumentNullException
            // if the file is empty.
            int tcpPort = int.Parse(port);

            System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider serverProvider = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
            System.Runtime.Remoting.Channels.BinaryClientFormatterSinkProvider clientProvider = new System.Runtime.Remoting.Channels.BinaryClientFormatterSinkProvider();

            System.Collections.IDictionary props = new System.Collections.Hashtable();
            // Port 0 lets the OS pick a free port; the channel also listens, so the host can call
            // back into objects this process passes to it.
            props["port"] = 0;   // dynamically allocate port
            props["name"] = "ACTClient";  // associate a name to allow bi-directional connection
            _ipcChannel = new System.Runtime.Remoting.Channels.Tcp.TcpChannel(
                props, clientProvider, serverProvider);



            // Create Channel needed for .NET Remoting to work.
            System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(_ipcChannel, false);

            string ipcRemoteUrl = $"tcp://localhost:{tcpPort}/QCServices.rem";

            Uri remoteServerUri = new Uri(ipcRemoteUrl);

            // RemotingServices.Connect only builds a proxy and does not contact the host, so a
            // wrong port shows up as an exception on the first call through Services.
            Services = (IQCServices)System.Runtime.Remoting.RemotingServices.Connect(typeof(IQCServices), remoteServerUri.ToString());

            if (Services == null) { return; }

            // Synchronise the logger
            Log.Stream = new SynchronizedLogStream((action, status, message) => Services.SynchronizeLogCommand(action, status, message));
            Log.DebugMode = DebugMode;
            Message.Default.SetTranslationProvider(new Melviren.Localization.TranslationProvider());

            // A locale supplied by the application API wins; only when it is null or empty is the
            // host asked for the user's language.
            var language = api.ApplicationLocale;
            if (!string.IsNullOrEmpty(language))
            {
                Message.Default.SetLanguage(language);
            }
            else
            {
                Message.Default.SetLanguage(Services.GetUserLanguage());
            }
            Melmedex.Core.Locale.TranslationFile.LoadTranslation("Addins/ACT");  // This is ACT translation

            Log.WriteMessage(Message.Format("RemoteManager connected on port {0} (processId:{1}, context:{2})", tcpPort, Process.GetCurrentProcess().Id, ApplicationAPI.ContextName));

            // Must come after Services is set, since the synchronization pulls the extension
            // buffer through it.
            this.Manager.SynchronizeExtensionManager();
        }

        /// <summary>
        /// Unregisters from the host and releases the channel only if Initialize created one;
        /// _disposed is set in every case so Dispose and the finalizer run this at most once.
        /// </summary>
        private void DoDispose()
        {
            // We only unregister the channel. This is necessary to let
            // the CLR release all resources. Other resources allocated
            // with .NET remoting will be automatically released
            if (_ipcChannel != null)
            {
                // Unregister remote service from QCServices
                int processId = Process.GetCurrentProcess().Id;
                Services.TryUnregisterRemoteApplication(this.Name + "_" + processId.ToString());
                System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(_ipcChannel);

            }
            _ipcChannel = null;
            _disposed = true;
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                this.DoDispose();
            }
        }


    }
}
