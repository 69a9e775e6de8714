/*
 * Runs the solver as a separate process and drives it over loopback TCP. On the first RunMELMEDEX
 * a shared listener is started, the process is launched and waited on until it connects back with
 * a "port machine" line. A second socket is then opened to that port, and every command is written
 * to it as a text line. GetCommandLineArgs reads the listener's port, so the listener must be
 * started before the arguments are built. Later runs reuse the open writer and send reset commands
 * instead of relaunching. CloseConnection asks the process to exit and waits for it;
 * OnConnectionClosed then releases the writer and stops the listener so the next run starts over.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Globalization;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Preference.Queries;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Utilities;

#endregion

namespace Melmedex.MELMEDEX.Commands
{
    /// <summary>
    /// Server connection class
    /// </summary>
    class ServerConnection : Connection, IDisposable
    {
        #region Fields

        /// <summary>
        /// Static, so every instance shares one listener and one port; only the first call to
        /// ListenForMELMEDEX creates it.
        /// </summary>
        private static TcpListener listener = null;
        /// <summary>
        /// Port reported by the process in its first line; commands are sent to this port on
        /// clientMachine.
        /// </summary>
        private int clientPort = 0;
        private UIMode uiMode;
        /// <summary>
        /// Null means no session is open; RunMELMEDEX uses this to decide between launching the
        /// process and reusing the session.
        /// </summary>
        private TcpClient client;
        private StreamWriter writer;
        private string clientMachine = string.Empty;
        private string title = string.Empty;

        /// <summary>
        /// Set from the accept callback thread once clientPort and clientMachine are filled;
        /// RunMELMEDEX polls it.
        /// </summary>
        private readonly ManualResetEvent melmedexConnected = new ManualResetEvent(false);
        private readonly object clientLock = new object();
        /// <summary>
        /// Set on close so an accept callback that fires afterwards returns without touching the
        /// stopped listener.
        /// </summary>
        private readonly AutoResetEvent blockListenerCallBack = new AutoResetEvent(false);

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ServerConnection()
            : base()
        {
            uiMode = UIMode.GUI;
            HideWindow = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets which UI an MELMEDEX instance should 
        /// be launched in. Can be set to GUI, CLI or Batch.
        /// </summary>
        public UIMode UIMode
        {
            get
            {
                return uiMode;
            }
            set
            {
                uiMode = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// RSM is rejected outright. GUI mode adds the graphics device, and every mode passes the
        /// listener port with -ser. A GPU flag is added when one is chosen: AMD only while beta
        /// options are on, NVIDIA and Intel always. For example, NVIDIA with 2 GPUs appends " -acc
        /// nvidia -na 2". The base class arguments come last.
        /// </summary>
        public override string GetCommandLineArgs(bool argsAreForRsm, bool isUadpViaRsm)
        {
            if (argsAreForRsm)
            {
                throw new NotSupportedException("Rsm is not supported when running in Gui Mode.");
            }
            StringBuilder connectionArgs = new StringBuilder();

            if (UIMode == UIMode.GUI)
            {
                // Port is read from the listener, so ListenForMELMEDEX must have started it before
                // these args are built, or the cast fails.
                connectionArgs.AppendFormat(CultureInfo.InvariantCulture, " -g -d {0} -cli localhost -ser {1} ", this.Graphics, ((IPEndPoint)(listener.LocalEndpoint)).Port);
            }
            else
            {
                connectionArgs.AppendFormat(CultureInfo.InvariantCulture, " -cli localhost -ser {0} ", ((IPEndPoint)(listener.LocalEndpoint)).Port);
            }
            if (GPUAccelerator != SetupDataObject.GPUAcceleratorEnum.None)
            {
                string gpuAccelerator = string.Empty;
                switch (GPUAccelerator)
                {
                    case SetupDataObject.GPUAcceleratorEnum.Amd:
                        // With beta off, AMD leaves gpuAccelerator empty, so neither -acc nor -na
                        // is written.
                        if (BetaOn)
                        {
                            gpuAccelerator = "amd";
                        }
                        break;
                    case SetupDataObject.GPUAcceleratorEnum.NVIDIA:
                        gpuAccelerator = "nvidia";
                        break;
                    case SetupDataObject.GPUAcceleratorEnum.Intel:
                        gpuAccelerator = "intel";
                        break;
                }
                if (!string.IsNullOrEmpty(gpuAccelerator))
                {
                    connectionArgs.AppendFormat(CultureInfo.InvariantCulture, " -acc {0}", gpuAccelerator);

                    if (NumberOfGpusPerMachine > 0)
                    {
                        connectionArgs.AppendFormat(CultureInfo.InvariantCulture, " -na {0}", NumberOfGpusPerMachine);
                    }
                }
            }
            return connectionArgs.Append(base.GetCommandLineArgs(argsAreForRsm, isUadpViaRsm)).ToString();
        }

        /// <summary>
        /// The returned state is NotExecuted on every return path; the work is done by the commands
        /// written to the running process.
        /// </summary>
        public override UpdateState RunMELMEDEX(Melmedex.JobManager.Data.ComponentSolveSettingsEntity componentSolveSettingsEntity,
            ISolvableDataObject solvableDataObject, UpdateOptions updateOptions)
        {
            UpdateState result = new UpdateState();
            result.State = UpdateState.StateCode.NotExecuted;

            if (this.client == null)
            {
                // start the listen thread for returning events from MELMEDEX
                melmedexConnected.Reset();
                ListenForMELMEDEX();

                // start MELMEDEX
                Process melmedexProcess = StartMELMEDEX();

                // wait for MELMEDEX to connect
                while (!melmedexConnected.WaitOne(100, false))
                {
                    if (melmedexProcess.HasExited)
                    {
                        return result;
                    }
                }

                // setup a connection for client to send command to MELMEDEX
                client = new TcpClient();
                client.NoDelay = true;
                // Connects to the endpoint the process reported in HandleConnection.
                client.Connect(clientMachine, clientPort);
                writer = new StreamWriter(client.GetStream());
            }
            else
            {
                // Reused session: before the input is read again, the two fini commands and /clear
                // are sent between setting keyw pr_sgui to 1 and back to 0.
                this.writer.WriteLine("melviren_sendcommand keyw,pr_sgui,1");
                this.writer.Flush();

                this.writer.WriteLine("melviren_sendcommand fini");
                this.writer.Flush();

                this.writer.WriteLine("melviren_sendcommand fini");
                this.writer.Flush();

                this.writer.WriteLine("melviren_sendcommand /clear");
                this.writer.Flush();

                this.writer.WriteLine("melviren_sendcommand keyw,pr_sgui,0");
                this.writer.Flush();
            }

            // send MELMEDEX commands to run the analysis
            if (writer != null)
            {
                // Backslashes become forward slashes, so C:\work\ plus the file name is sent as
                // 'C:/work/workbench_main.inp'.
                string inputFile = System.IO.Path.Combine(WorkingDir, "workbench_main.inp").Replace('\\', '/');
                // The input is read only when the caller asked for it and the file exists;
                // otherwise an info message is published and the session stays empty.
                if (this.ProcessInputFiles && File.Exists(inputFile))
                {
                    writer.WriteLine("melviren_sendcommand /inp, '{0}'", inputFile);
                    writer.Flush();
                }
                else
                {
                    ErrorHelper.PublishInfoMessage(Melmedex.Core.Locale.Message.Format("'Edit in MAPDL' was selected, but no input file was given. Opening an empty MAPDL session. Please add an input file to edit."));
                }
            }
            else
            {
                throw new InvalidOperationException("Failed to connect to melmedex" + ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString + ".exe");
            }

            return result;
        }

        /// <summary>
        /// Update title bar of MELMEDEX window
        /// </summary>
        /// <param name="title">Title of window</param>
        public override void UpdateTitle(string title)
        {
            // Repeating the cached title sends nothing.
            if (title == this.title)
            {
                return;
            }

            if (this.writer != null)
            {
                // With title My Job this writes: after idle [list [subst -nocommands
                // -nobackslashes {::MelmedexGUI::updateTitleBar "My Job"}]].
                this.writer.WriteLine("after idle [list [subst -nocommands -nobackslashes {0}::MelmedexGUI::updateTitleBar \"{1}\"{2}]]", "{", title, "}");
                this.writer.Flush();

                // The title is cached only once it has been sent, so a title set while no writer
                // exists is sent on a later call.
                this.title = title;
            }
        }

        /// <summary>
        /// Blocks with no timeout until the process exits; does nothing if no session was opened.
        /// </summary>
        public override void CloseConnection()
        {
            if (writer != null)
            {
                this.writer.WriteLine("::MelvirenServer::serverExit");
                this.writer.Flush();
                this.Process.WaitForExit();
            }
        }

        /// <summary>
        /// Cleanup connection closing actions
        /// </summary>
        public override void OnConnectionClosed()
        {
            if (this.writer != null)
            {
                this.writer.Dispose();
                this.writer = null;
            }

            if (listener != null)
            {
                // The block is raised before Stop, because stopping completes a pending accept and
                // its callback must see the block and return.
                blockListenerCallBack.Set();
                // The listener is static, so this stops listening for every instance until
                // ListenForMELMEDEX starts it again.
                listener.Stop();
            }

            lock (clientLock)
            {
                // Clearing client under the lock makes the next RunMELMEDEX launch a new process.
                client = null;
            }
        }

        /// <summary>
        /// Send a command to send to MELMEDEX
        /// </summary>
        /// <param name="command">The command to send</param>
        public void SendCommand(string command)
        {
            // SendCommand("/clear") writes "melviren_sendcommand /clear". A session must be open,
            // since writer is used without a null check.
            this.writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "melviren_sendcommand {0}", command));
            this.writer.Flush();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases the writer, events and client socket; the shared listener is stopped only in
        /// OnConnectionClosed.
        /// </summary>
        public void Dispose()
        {
            if (writer != null)
            {
                writer.Dispose();
            }
            if (melmedexConnected != null)
            {
                melmedexConnected.Close();
            }
            if (blockListenerCallBack != null)
            {
                blockListenerCallBack.Close();
            }
            if (client != null)
            {
                client.Close();
            }
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on a thread-pool thread for the one pending accept; the instance comes through
        /// AsyncState.
        /// </summary>
        private static void HandleConnection(IAsyncResult asyncResult)
        {
            try
            {
                ServerConnection connection = (ServerConnection)asyncResult.AsyncState;

                // if connection has been cleaned up then lets not spin off a thread to
                // attempt to pick up another MELMEDEX endpoint...
                if (connection.blockListenerCallBack.WaitOne(0) == true)
                    return;

                TcpClient melmedexClient = listener.EndAcceptTcpClient(asyncResult);
                StreamReader reader = new StreamReader(melmedexClient.GetStream());

                // Waits in 10 ms steps until the process has written something.
                while (!melmedexClient.GetStream().DataAvailable)
                {
                    Thread.Sleep(10);
                }

                string response = reader.ReadLine();

                // Expects "port machine". For example, "50123 localhost" gives clientPort 50123
                // and clientMachine "localhost". A malformed line throws into the catch, the event
                // is never set, and RunMELMEDEX keeps polling until the process exits.
                string[] tokens = response.Split(" ".ToCharArray());

                connection.clientPort = int.Parse(tokens[0], CultureInfo.InvariantCulture);
                connection.clientMachine = tokens[1];

                // Releases the wait loop in RunMELMEDEX; must be set only after both fields are
                // filled.
                connection.melmedexConnected.Set();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Caught error in connection thread: {0}", e.Message);
                Console.Error.WriteLine("Stack trace: {0}", e.StackTrace);
                // Logged only, as an unhandled exception on the callback thread would end the process.
            }
        }

        /// <summary>
        /// Listens for MELMEDEX clients on a specified port.
        /// </summary>
        private void ListenForMELMEDEX()
        {
            // Port 0 lets the system pick a free loopback port; the listener is created once and
            // kept.
            if (listener == null)
            {
                listener = new TcpListener(IPAddress.Loopback, 0);
            }
            // Clears a block left by an earlier close so this accept is handled.
            blockListenerCallBack.Reset();
            listener.Start();
            // Accepts a single client; each run that needs a new connection must call this again.
            listener.BeginAcceptTcpClient(new AsyncCallback(ServerConnection.HandleConnection), this);
        }

        #endregion
    }
}
