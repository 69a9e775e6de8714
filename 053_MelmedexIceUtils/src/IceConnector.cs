/*
 * Runs one external application as a child process and links it to the project through a
 * line-based TCP text channel. IceGUIConnector.Run opens a loopback listener on a system-chosen
 * port and passes that port on the command line. It then starts the process and waits for the
 * process to connect back and send its own "port host". StartIPCCommunication then opens an
 * outbound connection to that address and starts MonitorIPCChannel on its own thread. That thread
 * turns each incoming command into cell states, events and component updates. Callers of
 * SendMessage with wait set to true block on one shared ManualResetEvent, which the monitor thread
 * sets when a reply arrives.
 */
using System.Text;
using System.IO;
using System.Threading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;

using Melviren.IPC.Addin;

using Melmedex.UI;
using Melmedex.Utilities;

namespace Melmedex.IceUtils
{
    public abstract class IceConnector
    {
        /// <summary>
        /// MessageEvent receives the whole received line, with its arguments, for PUBLISH_VAR,
        /// UNPUBLISH_VAR and SOLUTION_DONE, and it is raised on the monitor thread.
        /// </summary>
        public delegate void ReceivedMessage(string message);
        public event ReceivedMessage MessageEvent;
        /// <summary>
        /// HandleConnection fills in _clientMachine and _clientPort from the handshake line, and
        /// StartIPCCommunication connects to them.
        /// </summary>
        protected string _clientMachine = String.Empty;
        protected int _clientPort;
        private int _timeout = 10;
        /// <summary>
        /// UpdateProjectItem, SaveRequired, Shutdown, Cancel and ReceiveMessage forward to this
        /// add-in object and swallow its exceptions.
        /// </summary>
        private IPCAddin _addin = new IPCAddin();
        /// <summary>
        /// Set only from the return value of Process.Start. Nothing here clears it, so a process
        /// that has exited still counts as started, and callers pair it with HasExited().
        /// </summary>
        private bool _processStarted;
        private bool _runningDP;
        protected bool _hideWindow;
        private Process _process = new Process();
        private Guid _guid = Guid.Empty;
        private string _geometryFile = string.Empty;
        private string _systemCoordinate = String.Empty;
        private string _systemName = String.Empty;
        private bool _refreshInput;
        /// <summary>
        /// Changed only when an ICEPAK_BUSY reply arrives that carries a second token.
        /// </summary>
        private bool _icepakApplicationBusy;

        /// <summary>
        /// Used only to guard setting _client to null in CleanupChannel.
        /// </summary>
        protected object _lock = new object();
        /// <summary>
        /// A single event shared by every caller that waits. The monitor thread sets it on several
        /// different replies, so a waiting SendMessage is released by whichever of those replies
        /// arrives first, not only by the reply that matches its own request.
        /// </summary>
        private ManualResetEvent _waiting = new ManualResetEvent(false);

        protected TcpClient _client;
        protected StreamWriter _writer;
        protected StreamReader _reader;


        private IceState _currentState;
        private IFullContext _context;
        private IProtectedContext _parentContext;
        private DataReference _setupDataRef;
        private DataReference _resultDataRef;
        /// <summary>
        /// Queries and cell-state changes use the callback context, while the SOLVE component
        /// update uses the parent context. Passing Guid.Empty makes the connector generate its own
        /// Guid, so callers must read the key back from the Guid property.
        /// </summary>
        protected IceConnector(Guid guid, DataReference setupDataRef, DataReference resultDataRef, IFullContext context)
        {
            _setupDataRef = setupDataRef;
            _resultDataRef = resultDataRef;
            _parentContext = context.ParentContext;
            _context = context.CreateCallbackContext();
            if (guid == Guid.Empty)
                _guid = Guid.NewGuid();
            else
                _guid = guid;
            // Built after _guid is resolved, so the state carries the final key and never
            // Guid.Empty.
            _currentState = new IceState(this.Guid);
        }

        public IPCAddin IPCConnector
        {
            get 
            {
                return _addin; 
            }
        }

        /// <summary>
        /// ResetState overwrites it on every SetState call, and IceLauncher.GetState and the
        /// process-exit handler read it.
        /// </summary>
        public IceState CurrentState
        {
            get 
            {
                return _currentState;
            }
            set 
            {
                _currentState = value;
            }
        }

        public DataReference SetupDataRef
        {
            get 
            {
                return _setupDataRef;
            }
        }

        public DataReference ResultDataRef
        {
            get 
            {
                return _resultDataRef;
            }
        }

        public Guid Guid
        {
            get
            {
                return _guid;
            }
        }

        /// <summary>
        /// An empty string means no refresh message is sent after connecting or when the window is
        /// shown again.
        /// </summary>
        public string GeometryFile
        {
            get
            {
                return _geometryFile;
            }
            set
            {
                _geometryFile = value;
            }
        }

        /// <summary>
        /// Chooses REFRESH_INPUT_PARAMETRIC instead of REFRESH_INPUT for the geometry refresh.
        /// </summary>
        public bool IsRunningDP
        {
            get
            {
                return _runningDP;
            }
            set
            {
                _runningDP = value;
            }
        }

        public string SystemCoordinate
        {
            get
            {
                return _systemCoordinate;
            }
            set
            {
                _systemCoordinate = value;
            }
        }

        public string SystemName
        {
            get
            {
                return _systemName;
            }
            set
            {
                _systemName = value;
            }
        }

        public bool ProcessStarted
        {
            get { return _processStarted; }
        }

        public Process RunningProcess
        {
            get
            {
                return _process;
            }
            set
            {
                _process = value;
            }
        }

        public int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }

        public StreamReader Reader
        {
            get { return _reader; }
        }

        public StreamWriter Writer
        {
            get { return _writer; }
        }

        public TcpClient Client
        {
            get { return _client; }
        }

        public bool HideWindow
        {
            get { return _hideWindow; }
        }

        public bool IcepakBusy
        {
            get
            {
                return _icepakApplicationBusy;
            }
        }

        public abstract bool Run(ProcessStartInfo startInfo, bool connectToServer);

        /// <summary>
        /// Works in two modes. The first call sets up startInfo and starts the process. Later calls
        /// ignore startInfo entirely, which is why IceGUIConnector can pass null. They send a
        /// waiting geometry refresh instead, then bring the existing window to the front.
        /// </summary>
        protected Process Start(ProcessStartInfo startInfo, bool connectToServer)
        {
            try
            {
                if (!ProcessStarted)
                {
                    if (HideWindow)
                    {
                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    }
                    // With UseShellExecute false, the executable is started directly rather than
                    // through the shell.
                    startInfo.UseShellExecute = false;
                    RunningProcess.StartInfo = startInfo;
                    // The Exited event fires only when EnableRaisingEvents is true. The static
                    // handler then finds this connector by matching the process Id.
                    RunningProcess.EnableRaisingEvents = true;
                    RunningProcess.Exited += new EventHandler(IceLauncher.IceProcess_Exited);
                    _processStarted = RunningProcess.Start();
                }
                else
                {
                    // The refresh is sent with wait set to true, so this call blocks until the
                    // monitor thread signals, usually on REFRESH_INPUT_DONE or
                    // REFRESH_INPUT_CANCELED.
                    if (GeometryFile != "")
                    {
                        if (IsRunningDP)
                            SendMessage("REFRESH_INPUT_PARAMETRIC", GeometryFile, true);
                        else
                            SendMessage("REFRESH_INPUT", GeometryFile, true);
                    }
                    // The handle is zero when the process has no main window, and in that case no
                    // focus change is attempted.
                    int procId = int.Parse(RunningProcess.MainWindowHandle.ToString());
                    if (procId != 0)
                    {
                        SetForegroundWindow(RunningProcess.MainWindowHandle);
                        int SW_SHOWMINIMIZED = 9;
                        ShowWindow(procId, SW_SHOWMINIMIZED);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only printed. The same Process object is returned anyway, and if
                // Start threw, ProcessStarted stays false.
                Console.WriteLine("Exception in SetExternalProcess: {0} Port Number: {1}", ex.Message, _clientPort.ToString());
            }
            return RunningProcess;
        }

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32")]
        private static extern int ShowWindow(int hwnd, int nCmdShow);
        [DllImport("user32")]
        private static extern int UpdateWindow(int hwnd);

        /// <summary>
        /// The order is required. The monitor thread must be running before the refresh is sent
        /// with wait set to true, because only that thread sets _waiting; sending first would block
        /// forever.
        /// </summary>
        protected void StartIPCCommunication()
        {
            try
            {
                // Connect to the machine that will be hosting the server.
                _client = new TcpClient();
                // Disables Nagle batching so that short command lines are sent at once.
                _client.NoDelay = true;
                _client.Connect(_clientMachine, _clientPort);

                _writer = new StreamWriter(_client.GetStream());
                _reader = new StreamReader(_client.GetStream());
                Thread _monitor = new Thread(new ThreadStart(MonitorIPCChannel));
                _monitor.Start();
                if (GeometryFile != "")
                {
                    if (IsRunningDP)
                        SendMessage("REFRESH_INPUT_PARAMETRIC", GeometryFile, true);
                    else
                        SendMessage("REFRESH_INPUT", GeometryFile, true);
                }
            }
            catch (SocketException)
            {
                // Only a SocketException is caught here. It closes whatever parts were already
                // opened and starts no monitor thread, and Run still returns true afterwards.
                CleanupChannel();
            }
        }

        /// <summary>
        /// Reads lines until the connection drops, the reader is gone, an IOException occurs or the
        /// stream ends. The finally block then closes the channel and makes sure the process ends.
        /// </summary>
        protected void MonitorIPCChannel()
        {
            try
            {
                string line;
                while (true)
                {
                    String message = String.Empty;
                    String cmd = String.Empty;
                    try
                    {
                        if (_client.Connected && _reader != null)
                            line = _reader.ReadLine();
                        else
                            break;
                    }
                    catch (IOException)
                    {
                        break;
                    }

                    if (line == null) break;
                    Console.WriteLine("Received {0}", line);
                    // For example, the line "SOLVE 1" splits into tokens ["SOLVE", "1"]. cmd keeps
                    // the full line for MessageEvent, and line is reassigned to the first token
                    // for the comparisons below.
                    string[] tokens = line.Split(" ".ToCharArray());
                    cmd = line;
                    line = tokens[0];
                    // Exceptions of the four types caught below, thrown while handling one line,
                    // are dropped and the read loop continues. Any other exception type leaves the
                    // loop, and the finally block still runs.
                    try
                    {
                        if (line == "SAVE")
                        {
                            // The save runs on its own thread so that this read loop keeps
                            // receiving lines, such as SAVE_DONE, while the save is in progress.
                            Thread _saveProject = new Thread(new ThreadStart(SaveProject));
                            _saveProject.Start();
                        }
                        else if (line.StartsWith("UNPUBLISH_VAR"))
                        {
                            MessageEvent(cmd);
                        }
                        else if (line.StartsWith("PUBLISH_VAR"))
                        {
                            MessageEvent(cmd);
                        }
                        else if (line == "SOLVE")
                        {
                            if (tokens.Length > 1)
                                message = tokens[1];
                            else
                                message = "";
                            
                            // message is the optional second token, for example "1". SetState can
                            // throw InvalidOperationException when no component is found, and the
                            // catch below drops that error.
                            SetState(line, message, State.Modified, State.UpdateRequired);
                        }
                        else if (line == "SOLVE_CANCEL")
                        {
                            // Only the SOLVE branch assigns message, so it is still empty here.
                            SetState(line, message, State.UpdateRequired, State.UpdateRequired);
                            _waiting.Set();
                        }
                        else if (line == "ARCHIVE" || line == "SAVE_DONE")
                        {
                            // These replies only release a waiting SendMessage call, for example a
                            // Save or Archive request.
                            _waiting.Set();
                        }
                        else if (line == "LOADING_DONE")
                        {
                            SetState(line, message, State.UpdateRequired, State.UpdateRequired);
                        }
                        else if (line == "SOLUTION_DONE")
                        {
                            SetState(line, message, State.UpToDate, State.UpToDate);
                            MessageEvent(cmd);
                            _waiting.Set();
                        }
                        else if (line == "SOLUTION_ERROR")
                        {
                            SetState(line, message, State.UpdateRequired, State.UpdateRequired);
                        }
                        else if (line == "REQUIRE_UPDATE")
                        {
                            SetState(line, message, State.Modified, State.Modified);
                        }
                        else if (line == "PROJECT_MODIFIED")
                        {
                            SetState(line, message, State.Modified, State.UpToDate);
                        }
                        else if (line == "REFRESH_INPUT_START")
                        {
                            // The refresh is started asynchronously and not awaited, so the
                            // monitor thread goes straight back to reading.
                            DataReference masterComponentRef = GetMasterComponentForContainerQuery.InvokeAndWait(_context, _setupDataRef.Container);
                            RefreshComponentCommand.InvokeAsync(_context, masterComponentRef);
                        }
                        else if (line == "REFRESH_INPUT_DONE")
                        {
                            // GetRefreshInputState, and through it
                            // IceLauncher.GetRefreshInputState, report this result after a waiting
                            // refresh returns.
                            _refreshInput = true;
                            _waiting.Set();
                        }
                        else if (line == "REFRESH_INPUT_CANCELED")
                        {
                            _refreshInput = false;
                            _waiting.Set();
                        }
                        else if (line == "ICEPAK_BUSY")
                        {
                            // A second token of "1" means busy and any other value means idle.
                            // With no second token the previous value is kept, and the waiter is
                            // released in every case.
                            if (tokens.Length > 1)
                            {
                                if (tokens[1] == "1")
                                    _icepakApplicationBusy = true;
                                else
                                    _icepakApplicationBusy = false;
                            }
                            _waiting.Set();
                        }
                    }
                    catch (ApplicationBusyException)
                    {
                    }
                    catch (FrameworkBusyException)
                    {
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    catch (ApplicationException)
                    {
                    }
                }
            }
            catch (SocketException)
            {
            }
            finally
            {
                // The channel is closed first. The code then waits for the process to exit and
                // kills it if it has not.
                CleanupChannel();

                // Wait for the Icepak process to terminate.
                int ctr = 0;
                // ctr++ < 15 succeeds for ctr values 0 through 14, so there are at most 15 waits
                // of one second each before the kill step.
                while (!HasExited() && (ctr++ < 15))
                    RunningProcess.WaitForExit(1000);

                // Process didn't stop so kill it.
                if (ProcessStarted && !HasExited())
                {
                    try
                    {
                        // Kill is repeated until the process reports that it has exited. An
                        // InvalidOperationException, thrown for example when the process is
                        // already gone, ends the attempts.
                        while (!HasExited())
                        {
                            RunningProcess.Kill();
                            RunningProcess.WaitForExit(1000);
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Every failure message is stored in result and written to the console. The project is
        /// simply not saved and nothing is reported back over the link.
        /// </summary>
        private void SaveProject()
        {
            string result = "";
            try
            {
                UI.UIManager.Instance.InvokeOperation(typeof(UI.Standard.SaveProjectOperation));
            }
            catch (CommandFailedException e)
            {
                result = e.Message;
            }
            catch (ApplicationException e)
            {
                result = e.Message;
            }
            catch (ApplicationBusyException e)
            {
                result = e.Message;
            }
            catch (FrameworkBusyException e)
            {
                result = e.Message;
            }
            if (result != "")
                Console.WriteLine("Save project failed: {0}", result);
        }

        /// <summary>
        /// A new delegate for the same static method compares equal to the one added in Start, so
        /// this removes the subscription. The exit handler calls this before removing the connector
        /// from the table.
        /// </summary>
        public void DisconnectEvent()
        {
            RunningProcess.Exited -= new EventHandler(IceLauncher.IceProcess_Exited);
        }

        /// <summary>
        /// Sends CLOSE without waiting, since the monitor thread may stop at any moment, then waits
        /// and kills the process in the same way as the monitor's finally block. SendMessage
        /// catches its own errors, so the wait still runs even if the send fails.
        /// </summary>
        public void Close()
        {
            try
            {
                SendMessage("CLOSE", "", false);

                // Wait for the Icepak process to terminate.

                int ctr = 0;
                while (!HasExited() && (ctr++ < 15))
                    RunningProcess.WaitForExit(1000);

                // Process didn't stop so kill it.
                if (ProcessStarted && !HasExited())
                {
                    try
                    {
                        while (!HasExited())
                        {
                            RunningProcess.Kill();
                            RunningProcess.WaitForExit(1000);
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: {}" + ex.Message);
            }
        }

        /// <summary>
        /// A null process counts as exited. Process.HasExited throws on a Process that was never
        /// started, so most callers check ProcessStarted first.
        /// </summary>
        public bool HasExited()
        {
            return RunningProcess == null || RunningProcess.HasExited;
        }

        /// <summary>
        /// The wire format is "tag,message" followed by a newline. A null message sends only the
        /// tag, and an empty message sends "tag,". When wait is true, the call loops in 100 ms
        /// slices until the monitor thread sets _waiting. Before the channel exists _writer is
        /// null, and the resulting exception is only printed.
        /// </summary>
        public void SendMessage(String tag, String message, bool wait)
        {
            StringBuilder sb = new StringBuilder();
            if (message != null)
                sb.AppendFormat("{0}{1}{2}", tag, ",", message);
            else
                sb.Append(tag);
            try
            {
                _writer.WriteLine(sb.ToString());
                _writer.Flush();
                if (wait)
                {
                    do
                    {
                    }
                    while (!_waiting.WaitOne(100, false));
                    // The event is manual-reset and stays signalled until this Reset call, which
                    // arms it again for the next caller that waits.
                    _waiting.Reset();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in SendMessage {0}: {1}", tag, ex.Message);
            }
        }

        /// <summary>
        /// If the add-in throws, both outputs become empty strings instead of the exception
        /// reaching the caller.
        /// </summary>
        public void ReceiveMessage(out String tag, out String message, int timeout)
        {
            try
            {
                IPCConnector.ReceiveMessage(out tag, out message, timeout);
                Console.WriteLine("Message {0}: {1}", tag, message);
            }
            catch (Exception)
            {
                tag = "";
                message = "";
            }
        }

        /// <summary>
        /// Setting _client to null is what makes IceGUIConnector.Run start listening again on its
        /// next launch.
        /// </summary>
        protected void CleanupChannel()
        {
            if (_writer != null)
                _writer.Close();

            if (_reader != null)
                _reader.Close();

            if (_client != null)
            {
                _client.Close();

                lock (_lock)
                {
                    _client = null;
                }
            }
        }

        public void UpdateProjectItem()
        {
            try
            {
                IPCConnector.UpdateProjectItem();
            }
            catch (Exception)
            {
            }
        }

        public void SaveRequired()
        {
            try
            {
                IPCConnector.SaveRequired();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the add-in's result, or -1 if the add-in threw.
        /// </summary>
        public int Shutdown()
        {
            int result = 0;
            try
            {
                result = IPCConnector.Shutdown();
            }
            catch (Exception)
            {
                result = -1;
            }
            return result;
        }

        public void Cancel()
        {
            try
            {
                IPCConnector.Cancel();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends TITLE only when a non-empty coordinate or name differs from the stored value. For
        /// example, coordinate "B", name "[Sys]" and editor "Ed" store "Sys" and send
        /// TITLE,"B:Sys-Ed".
        /// </summary>
        public void SetApplicationTitle(string systemCoordinate, string systemName, string editorName)
        {
            bool bChanged = false;
            if (!String.IsNullOrEmpty(systemCoordinate) && _systemCoordinate != systemCoordinate)
            {
                bChanged = true;
                _systemCoordinate = systemCoordinate;
            }

            if (!String.IsNullOrEmpty(systemName) && _systemName != systemName.Trim("[]".ToCharArray()))
            {
                bChanged = true;
                String trim = "[]";
                // Brackets are stripped for storage, and the comparison above also uses the
                // trimmed value.
                _systemName = systemName.Trim(trim.ToCharArray());
            }

            if (bChanged)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0}{1}{2}{3}{4}{5}{6}", "\"", _systemCoordinate, ":",_systemName, "-", editorName, "\"");
                SendMessage("TITLE", sb.ToString(), false);
            }
        }
        /// <summary>
        /// Always records the command and both states first. Only REQUIRE_UPDATE applies the given
        /// states to the cells. SOLUTION_DONE, SOLUTION_ERROR and SOLVE_CANCEL publish a completion
        /// event with the active design point. SOLVE starts a component update, and
        /// PROJECT_MODIFIED marks the setup cell and the project as modified. For LOADING_DONE the
        /// states are only recorded.
        /// </summary>
        public void SetState(string cmd, string arg, State setupCellState, State solutionCellState)
        {
            ResetState(cmd, arg, setupCellState, solutionCellState);
            if ((cmd == "SOLUTION_DONE") || (cmd == "SOLUTION_ERROR") || (cmd == "SOLVE_CANCEL"))
            {
                // PublishAndWait blocks the calling thread, which is the monitor thread or the
                // process-exit handler's thread.
                EventManager.FrameworkInstance.PublishAndWait(new StandardBackgroundTaskCompleteEvent(_setupDataRef,
                    Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(_context),
                    "Icepak"));
            }

            if (cmd == "SOLVE")
            {
                ReadOnlyCollection<DataReference> compRefs = GetComponentsForContainerQuery.InvokeAndWait(_context,
                        _setupDataRef.Container, false);

                // Thrown to the monitor loop, which catches InvalidOperationException, so the
                // SOLVE is dropped and no update starts.
                if (compRefs.Count == 0)
                    throw new InvalidOperationException("Cannot find component for container.");

                if (arg != null && arg.Length > 0)
                {
                    // Only the arguments "1" and "2" mark the setup cell Modified before the
                    // update starts.
                    if ((arg == "1") || (arg == "2"))
                    {
                        Utilities.SetIceCellState(_context, _setupDataRef, State.Modified);
                    }
                }

                // The update is queued as an asynchronous operation, so the monitor thread does
                // not block. If the framework is busy, the update is skipped without any error
                // being raised.
                _context.InvokeOperationAsync("UpdateComponent", new Operation(() =>
                {
                    try
                    {
                        CommandAsyncResult updateResult = UpdateComponentCommand.InvokeAsync(_parentContext, compRefs[0], true, false);
                        updateResult.WaitForSuspendOrComplete(new ResumeWithinGuiOperation(), -1, false);
                    }
                    catch (FrameworkBusyException)
                    {
                    }
                }));
            }
            else if (cmd == "REQUIRE_UPDATE")
            {
                Utilities.SetIceCellState(_context, _setupDataRef, setupCellState);
                Utilities.SetIceCellState(_context, _resultDataRef, solutionCellState);
            }
            else if (cmd == "PROJECT_MODIFIED")
            {
                Utilities.SetIceCellState(_context, _setupDataRef, State.Modified);
                using (_context.ContainerWriteLock(_setupDataRef.Container))
                    _context.Project.SignalModified(_setupDataRef.Container);
            }
        }

        /// <summary>
        /// Changes only the in-memory IceState. No cell, project or event is touched, and
        /// IceLauncher.SetState relies on this.
        /// </summary>
        public void ResetState(string cmd, string arg, State setupCellState, State solutionCellState)
        {
            _currentState.SetupState= setupCellState;
            _currentState.SolutionState= solutionCellState;
            _currentState.Command = cmd;
            _currentState.Argument = arg;
        }

        public bool GetRefreshInputState()
        {
            return _refreshInput;
        }
    }

    class IceGUIConnector : IceConnector
    {
        /// <summary>
        /// Each GUI connector has its own listener. Each accept is tied to the connector that
        /// asked for it through the async state.
        /// </summary>
        TcpListener listener;
        /// <summary>
        /// Set once by HandleConnection and never reset in this class, so once a connection has
        /// been made, later waits in Run return immediately.
        /// </summary>
        ManualResetEvent icepakConnected = new ManualResetEvent(false);

        public IceGUIConnector(Guid guid, DataReference setupDataRef, DataReference resultDataRef, IFullContext context)
            : base(guid, setupDataRef, resultDataRef, context)
        {
            // The process window stays visible, so Start does not set WindowStyle to Hidden.
            _hideWindow = false;
        }

        /// <summary>
        /// Runs on a thread-pool callback for one accepted handshake connection. It polls every 10
        /// ms until data arrives, then reads one line such as "50123 localhost", which gives
        /// _clientPort 50123 and _clientMachine "localhost". This socket is closed afterwards,
        /// because the working channel is a separate outbound connection.
        /// </summary>
        static void HandleConnection(IAsyncResult asyncResult)
        {
            TcpClient client = null;
            try
            {
                IceGUIConnector connector = (IceGUIConnector)asyncResult.AsyncState;

                client = connector.listener.EndAcceptTcpClient(asyncResult);
                StreamReader reader = new StreamReader(client.GetStream());

                while (!client.GetStream().DataAvailable)
                {
                    Thread.Sleep(10);
                }

                string line = reader.ReadLine();
                string[] tokens = line.Split(" ".ToCharArray());

                connector._clientPort = int.Parse(tokens[0]);
                connector._clientMachine = tokens[1];

                connector.icepakConnected.Set();
            }
            catch (Exception e)
            {
                // If parsing fails, icepakConnected is never set, so Run keeps waiting until the
                // process exits.
                Console.Error.WriteLine("Caught error in connection thread: {0}", e.Message);
                Console.Error.WriteLine("Stack trace: {0}", e.StackTrace);
            }
            finally
            {
                if (client != null)
                    client.Close();
            }
        }

        void StopListener()
        {
            listener.Stop();
            listener = null;
        }

        /// <summary>
        /// Port 0 lets the operating system choose a free loopback port, which Run reads back from
        /// LocalEndpoint. An existing listener is reused, and each call queues one accept.
        /// </summary>
        void ListenForIcepak()
        {
	        // Create the TcpListener.
            if (listener == null)
            {
		        listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
            }

            listener.BeginAcceptTcpClient(new AsyncCallback(HandleConnection), this);
        }

        /// <summary>
        /// If the process is still running, Run only calls Start(null, ...) to refresh the input
        /// and bring the window forward. Otherwise it listens, launches and waits for the handshake
        /// before opening the channel.
        /// </summary>
        public override bool Run(ProcessStartInfo startInfo, bool connectToServer)
        {
            try
            {
                if (ProcessStarted && !HasExited())
                {
                    Start(null, connectToServer);
                }
                else
                {
                    if (_client == null)
                        ListenForIcepak();
                    if (connectToServer)
                    {
                        String tmpArg = startInfo.Arguments;
                        StringBuilder sb = new StringBuilder();
                        // For example, with port 50123 and original arguments "A", the result is
                        // "-wb 1 -wb_port 50123 -wb_clientIP localhost  A", with two spaces before
                        // A.
                        sb.AppendFormat("{0}{1}", "-wb 1 -wb_port ", ((IPEndPoint)listener.LocalEndpoint).Port);
                        sb.AppendFormat("{0} {1} {2}", " -wb_clientIP", "localhost", " ");
                        sb.Append(tmpArg);
                        startInfo.Arguments = sb.ToString();
                    }

                    Start(startInfo, connectToServer);

                    // Wait for Icepak to connect back through the IPC interface.
                    while (!icepakConnected.WaitOne(100, false))
                    {
                        // If the process exits before connecting back, the listener is stopped and
                        // the launch is reported as failed.
                        if (RunningProcess.HasExited)
                        {
                            StopListener();
                            return false;
                        }
                    }

                    if (connectToServer)
                        StartIPCCommunication();
                }
                return true;
            }
            catch (Exception e)
            {
                // Any other exception is printed, and the launch is reported as failed.
                Console.WriteLine("Exception {0}", e.Message);
                return false;
            }
        }
    }

}
