using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.IO;

using Melmedex.CFX.Foundation.CUEProtocol;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Commands;
using System.Xml;
using Melmedex.CFX.Foundation.Data;

using Melmedex.Core.Messaging;
using Melmedex.UI;
using Melmedex.UI.Standard;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.UI.Toolkit;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.CFX.Foundation.Commands;
using Melmedex.UI.Toolkit.Base;
using Melmedex.ParameterManager;
using Melmedex.Core.Locale;
namespace Melmedex.CFX.Foundation.App
{
    public abstract class CUEApplicationProxy : ApplicationProxy
    {
        // The data this proxy acquires is always a CUE source.
        protected new CUESourceDataObject AcquiredData { get { return (CUESourceDataObject)base.AcquiredData; } }

        // This class handles the instance of the CUE application that we have started.
        #region packaging
        // Holds the run-time information about application, including the installation directory, data
        // directory and some random stuff like the user id we can pass to the application runner
        Utils.ICUEAppRunInfo _root;
        bool _waitForCommands;
        bool _isReadyToSend = false;

        // indicates if we are waiting for a response from the app
        bool _isWaitingForDone = false;

        // indicates the number of "Done" messages to ignore
        // this should be done in limited situations only where the application
        // sent an error response but we do not want to send the error but continue processing
        int _ignoreDoneMessages = 0;

        // holds the message sent when receiving that last "Done" message
        string _lastCommandMessage = null;

        bool _requestingALCERelease = false;
        private int _externalProcessID;

        public bool DataLoadingComplete = false;
        #endregion

        #region Block handling
        // The block will be released when we are done with it, so its Dispose method is run
        System.IDisposable _block;

        // This indicates that no ACLE is required; we are doing a parameteric update
        // or other non-license-required processing
        System.IDisposable _noACLEBlock;

        Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol _activeAppChannel = null;

        #endregion
        private object _cmdSyncObj = new object();
        private object _startupSyncObj = new object();
        bool _debugComms = false;

        // Error message reported by the application while a command is being sent
        string _sendCmdErrorMessage;

        // Listening socket used to accept the connection from the external application
        System.Net.Sockets.Socket _extsock;
        #region Debugging support
        Dictionary<string, System.Collections.Generic.List<Thread>> _waitingThreads = new Dictionary<string, System.Collections.Generic.List<Thread>>();

        protected CUEApplicationProxy()
        {
            if (Environment.GetEnvironmentVariable("WB_CFX_DEBUG_COMMS") != null)
                _debugComms = true;
        }

        protected void DebugComms(string msg)
        {
            if (_debugComms)
                Console.WriteLine(msg);
        }
        protected void DebugComms(string msg, params Object[] args)
        {
            if (_debugComms)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.AppendFormat(msg, args);
                DebugComms(sb.ToString());
            }
        }
        #endregion
        public abstract void LoadApplication();
        protected abstract Utils.ICUEAppRunInfo GetAppInfo(string workingDirectory);
        #region External communication support
        // Activity initiated by the external application through the socket connection
        protected Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol ActiveAppChannel
        {
            get { return _activeAppChannel; }
        }
        protected bool Running
        {
            get { return ActiveAppChannel != null; }
        }
        #endregion

        #region Properties
        // these need to be implemented by the code implementing the abstract class
        public string WorkingDirectory
        {
            get
            {
                if (_root.WorkDirectory == null)
                    throw new System.InvalidOperationException("The Start method must be called before this property can be used");
                return _root.WorkDirectory;
            }
        }
        private bool NoACLERequired { get { return _noACLEBlock != null; } }

        bool _noGui;
        protected bool NoGui
        {
            get { return _noGui; }
            set
            {
                _noGui = value;
                // Start in ready to send mode always if no GUI
                _isReadyToSend = _noGui;
            }
        }
        #endregion

        #region Public methods
        protected void Start(bool waitForCommands)
        {
            _waitForCommands = waitForCommands;
            DataLoadingComplete = false;
            var appArgs = new CUEAppArgList();
            if (Running)
                throw new System.InvalidOperationException("Cannot start application, already running!");

           
            _root = GetAppInfo(Context.Project.FileManager.GetActiveDesignPointDirectoryPath());

            _extsock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // We bind to the loopback interface, where we can accept a connection from the locally started external application
            IPAddress serverAddress = IPAddress.Loopback;
            // Port 0 lets the operating system pick a free port. The port actually chosen is read
            // back from LocalEndPoint and passed to the app as -control-port.
            IPEndPoint ipLocal = new IPEndPoint(serverAddress, 0);

            _extsock.Bind(ipLocal);
            // The backlog is 1 because only the one launched app is expected to connect.
            _extsock.Listen(1);

            int controlPort = ((IPEndPoint)_extsock.LocalEndPoint).Port;
            // Add an argument to CFX-Pre in runme to tell cfx-pre to use a specific port number
            appArgs.addArg("-control-port", controlPort.ToString());

            CUEAppRunner runner = new CUEAppRunner();
            if (NoGui)
                runner.StartNoGui(appArgs, _root);
            else
                runner.Start(appArgs, _root);

            // This is reset before subscribing to the exit event, so a stale true from an earlier
            // run cannot make the wait below fail straight away.
            _appExited = false;
            // Catch the moment when the app is closed
            runner.ProcessExited += new Melmedex.Utilities.Process.ProcessUtilities.Notification(runner_ProcessExited);

            // Declare the connection invalid until it is set the first time!
            _activeAppChannel = null;

            // The procedural flow is that we start the CFX-Pre and reach online point where it starts to listen
            // on the specific port number. Some how, while we are initializing the application, we need to 
            // make a TCP/IP connection on that port. So we start a separate thread to establish a TCP connection,
            // wait until we get that connection and then fire off the external communication thread to listen
            // to the status messages being sent by the application.

            // Accept a connection
            ThreadWrapper connectionThread = new ThreadWrapper(
                new ParameterizedThreadStart(AcceptConnection));
            connectionThread.Start();

            // Wait for the connection to occur
            lock (_startupSyncObj)
            {
                // This waits for either AcceptConnection to set the channel or the process-exit
                // handler to report that the app died. Both of them pulse _startupSyncObj, so a
                // failed launch cannot hang this wait forever.
                while (_activeAppChannel == null && !_appExited)
                {
                    System.Threading.Monitor.Wait(_startupSyncObj);
                }
            }

            // The app exited before it connected. The pending Accept thread is aborted and the
            // listening socket is closed before the exception is thrown.
            if (_appExited)
            {
                connectionThread.Abort();
                _extsock.Close();
                _extsock = null;
                throw new System.ApplicationException(Message.Format("Application failed to connect."));
            }
            ThreadWrapper th = new ThreadWrapper(
                new ParameterizedThreadStart(RunExternalComms));
            th.Start();
        }

        bool _appExited = false;

        void runner_ProcessExited(int processId)
        {
            // This flag and the PulseAll at the end release Start if the app dies before
            // connecting.
            _appExited = true;
            lock (_cmdSyncObj)
            {
                // Any thread blocked in SendCmd is woken, sees the sender as ready, and then hits
                // the null channel check and throws.
                _isReadyToSend = true;
                _isWaitingForDone = false;
                _activeAppChannel = null;
                LastCommandResult = CommandResult.ApplicationExit;
                System.Threading.Monitor.PulseAll(_cmdSyncObj);
            }
            //If the application exits before all the data has finished loading, then provide a message
            //to the logged in user and cancel out the load.
            if (HasAcquiredData())
            {
                Console.WriteLine("It appears that an application has shutdown unnaturally");
                AcquiredData.AbnormalAppExit();
                lock (_cmdSyncObj)
                {
                    Terminate();
                }

            }

            lock (_startupSyncObj)
            {
                System.Threading.Monitor.PulseAll(_startupSyncObj);
            }
        }

        private void AcceptConnection(Object parameter)
        {
            Socket newclient = null;
            try
            {
                newclient = _extsock.Accept();
            }
            catch (SocketException se)
            {
                //The SocketException can arise if THIS thread is aborted out of the Accept
                //or if the runner_ProcessExited thread shutsdown the _extsock.  We don't need
                //to do anything here, as we have exited. It is just important to prevent a crash.
                ErrorMessage.showMessage(Context, MessageType.Error, "AcceptConnection", Message.Format("An error occurred while attempting to connect to {0}.", Name), se.Message);
            }
            if (newclient != null)
            {
                _activeAppChannel = new Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol(newclient);
                // The listener is closed and its reference dropped once the single expected
                // connection has been accepted.
                _extsock.Close();
                _extsock = null;
                lock (_startupSyncObj)
                {
                    System.Threading.Monitor.PulseAll(_startupSyncObj);
                }
            }
        }

        #endregion

        #region External communications
        // Activity initiated by the external application through the socket connection
        protected virtual void RunExternalComms(Object parameter)
        {
            try
            {
                // This loop stops once _activeAppChannel is cleared, either by the process-exit
                // handler or by the finally block below. A read on a closed socket ends it through
                // SocketException.
                while (_activeAppChannel != null)
                {
                    string errorMessage;
                    Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol.Message msg;
                    msg = _activeAppChannel.ReadMessage();
                    errorMessage = string.Empty;
                    DebugComms("{0}: socket received {1}, {2}", Name, msg.Code, msg.Data);
                    try
                    {
                        // Without acquired data, every message except the ready flag is skipped.
                        // The sender is still released, so a waiting SendCmd does not block.
                        if (AcquiredData == null)
                        {
                            lock (_cmdSyncObj)
                            {
                                _isReadyToSend = true;
                                System.Threading.Monitor.PulseAll(_cmdSyncObj);
                            }
                            DebugComms("{0}: Skipping message {1}: no acquired data.", Name, msg.Code);
                        }
                        else if (msg.Code == "REDY")
                        {
                            ProcessAppStartupInfo(msg.Data);
                            lock (_cmdSyncObj)
                            {
                                _isReadyToSend = true;
                                System.Threading.Monitor.PulseAll(_cmdSyncObj);
                            }
                        }
                        else if (msg.Code == "DONE")
                        {
                            lock (_cmdSyncObj)
                            {
                                // _ignoreDoneMessages is greater than zero only after a timed-out
                                // send or a QUIT received mid-command. In those cases this DONE
                                // belongs to a command nobody is waiting on any more.
                                if (_ignoreDoneMessages == 0)
                                {
                                    _isWaitingForDone = false;
                                    _lastCommandMessage = msg.Data;
                                    // An empty DONE payload means success. Any text in it is kept
                                    // in _lastCommandMessage, which HandleErrorCondition adds to
                                    // the error it reports.
                                    if (string.IsNullOrEmpty(_lastCommandMessage))
                                        LastCommandResult = CommandResult.CommandSuccess;
                                    else
                                        LastCommandResult = CommandResult.CommandFail;
                                    System.Threading.Monitor.PulseAll(_cmdSyncObj);
                                }
                                else
                                {
                                    DebugComms("Eating a DONE message");
                                    --_ignoreDoneMessages;
                                }
                            }
                        }
                        else if (!ProcessMsg(msg))
                            DebugComms("{0}: IGNORING message:\n    {1}/{2}", Name, msg.Code, msg.Data);

                    }
                    catch (Melmedex.Core.Commands.ApplicationBusyException e)
                    {
                        errorMessage = e.Message;
                    }
                    catch (Melmedex.Core.Commands.FrameworkBusyException e)
                    {
                        errorMessage = e.Message;
                    }
                    catch (System.InvalidOperationException e)
                    {
                        errorMessage = e.Message;
                    }
                    catch (System.ApplicationException e)
                    {
                        errorMessage = e.Message;
                    }
                    catch (System.Exception e)
                    {
                        // This exception perhaps should be made non-fatal, and put into messaging
                        errorMessage = e.Message;
                    }
                    if (!String.IsNullOrEmpty(errorMessage))
                    {
                        string specificMsg = Message.Format("An error occurred while processing a message from {0}: {1},{2}", Name,msg.Code, msg.Data);
                        ErrorMessage.showMessage(Context, MessageType.Error, "RunExternalComms", errorMessage, specificMsg);
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                DebugComms("{0}: Socket error ({1}), closing external comms socket msg={2}", Name, ex.ErrorCode, ex.Message);
                if (_activeAppChannel != null)
                {
                    _activeAppChannel.Close();
                }
            }
            finally
            {
                // Whatever ends the loop, any sender still waiting is woken with ApplicationExit.
                // Running becomes false from then on.
                lock (_cmdSyncObj)
                {
                    _isReadyToSend = true;
                    _isWaitingForDone = false;
                    _activeAppChannel = null;
                    LastCommandResult = CommandResult.ApplicationExit;
                    System.Threading.Monitor.PulseAll(_cmdSyncObj);
                }
            }
        }

        private void ProcessAppStartupInfo(string data)
        {
            bool knownStartUpInfo = false;
            // Only input of the form "name=value" with exactly one '=' is handled. For example,
            // "GUI PID = 4120" registers process 4120 with the process monitor and stores it for
            // BringEditorToFront.
            string[] parts = data.Split('=');
            if (parts.Length == 2)
            {
                string paramName = parts[0].Trim();
                string paramValue = parts[1].Trim();

                // Process startup information
                if (paramName == "GUI PID")
                {
                    int startUpPID = int.Parse(paramValue);
                    System.Diagnostics.Process startUpProc = System.Diagnostics.Process.GetProcessById(startUpPID);
                    DebugComms("{0}: (Process name from PID: {1})", Name, startUpProc.ProcessName);

                    if (Melmedex.Utilities.Singleton<Melmedex.Core.ServiceProviders.ProcessMonitor>.Instance != null)
                        Melmedex.Utilities.Singleton<Melmedex.Core.ServiceProviders.ProcessMonitor>.Instance.RegisterExternalProcess(startUpProc);
                    knownStartUpInfo = true;
                    _externalProcessID = startUpPID;

                }
            }
            if (!knownStartUpInfo)
                DebugComms("Unrecognised startup info sent with {0}: {1}", "REDY", data);
        }

        private void LogSessionCCL(Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol.Message msg)
        {
            if (JournalContext != null)
            {
                // The split limit of 2 keeps commas inside the CCL text. For "Log session CCL,a,b"
                // the command is "a,b".
                string[] parts = msg.Data.Split(new char[] { ',' }, 2);

                // Pretend to invoke the send command command
                SendCommandCommand log = new SendCommandCommand();
                log.SetContainer(AcquiredData.Container.ContainerReference);

                String cmd = parts[1];
                log.SetCommand(cmd);
                
                JournalContext.PretendToInvoke(log);
            }
        }

        // This virtual function enables derived classes to override the
        // responses that are generated in response to the REFQ message.
        // The response to the REFQ message is enapsulated in the output
        // availability information.
        protected virtual void ProcessOutputAvailability(string outputAvailXml) {}

        protected virtual bool ProcessMsg(Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol.Message msg)
        {
            using (var c = Melmedex.Core.Commands.CurrentContext.Use(Context))
            {
                if (msg.Code == "RELA")
                {
                    DebugComms("{0}: Request ACLE release received", Name);
                    ThreadWrapper th = new ThreadWrapper(
                        new ParameterizedThreadStart(PerformRequestACLERelease));
                    th.Start();
                    return true;

                }
                if (msg.Code == "PARM")
                {
                    AcquiredData.ParameterCreated(Context, msg.Data);
                    return true;

                }
                if (msg.Code == "PRMC")
                {
                    DebugComms("{0}: Parameter Changed Message received: {1}", Name, msg.Data);
                    AcquiredData.ParameterValueChanged(Context, msg.Data);
                    return true;

                }
                if (msg.Code == "PRMD")
                {
                    DebugComms("{0}: Parameter Delete message received: {1}", Name, msg.Data);
                    string pList = msg.Data;
                    string[] parameters = pList.Split(',');
                    AcquiredData.ParametersDeleted(Context, parameters);
                    return true;

                }
                if (msg.Code == "PRJS")
                {
                    DebugComms("{0}: Project Save request received.", Name);
                    ThreadWrapper th = new ThreadWrapper(
                        new ParameterizedThreadStart(PerformSave));
                    th.Start();
                    return true;

                }
                if (msg.Code == "SDAT")
                {
                    DebugComms("{0}: Project Save request received.", Name);
                    ThreadWrapper th = new ThreadWrapper(
                        new ParameterizedThreadStart(SaveData));
                    th.Start();
                    return true;
                }

                if (msg.Code == "PMNU")
                {
                    DebugComms("{0}: Workbench Menu activate request received: {1}", Name, msg.Data);
                    if (msg.Data == "switch to WB")
                    {
                        return true;
                    }
                }

                if (msg.Code == "STAT")
                {
                    // Some commmand OTHER THAN parameter change has occurred in the editor
                    // We assume that the editor has done whatever it is required to across all 
                    // of its objects, so we can signal state a single time
                    // We still have to tell the editor that we have no state of our own however
                    DebugComms("{0}: Status Report received: {1}", Name, msg.Data);
                    bool state = true;
                    CUESourceDataObject cueObj = (CUESourceDataObject)AcquiredData;
                    XmlDocument xmldoc = new XmlDocument();
                    try
                    {
                        xmldoc.LoadXml(msg.Data);
                        XmlNodeList stateRpt = xmldoc.GetElementsByTagName("StatusReport");
                        if (0 < stateRpt.Count)
                        {
                            XmlNode child = stateRpt[0].FirstChild;
                            while (null != child)
                            {
                                string val = child.InnerText;
                                if (child.Name == "OutputAvailability")
                                {
                                    // Output availability will always generate a message to the client
                                    // A client application may override this message hook to cause
                                    // the signal state event to get called.  However, we don't want
                                    // a client that does so to be overly clever and not call this bas
                                    // class, as well.
                                    int pos = val.IndexOf('\n');
                                    if (-1 != pos)
                                    {
                                        val = val.Substring(0, pos);
                                        val = val.Trim();
                                    }
                                    if ("unavailable" == val)
                                    {
                                        cueObj.State = State.UnEditable;
                                    }
                                    else if ("regenerate" == val)
                                    {
                                        cueObj.State = State.RegenerationRequired;
                                    }
                                    else
                                    {
                                        cueObj.State = State.Fresh;
                                    }
                                    ProcessOutputAvailability(child.OuterXml);
                                }
                                if (child.Name == "SignalPropertyChange")
                                {
                                    state = ("true" == val);
                                }
                                // if data changed is true, the var is no longer false
                                if (child.Name == "DataChanged")
                                {
                                    // DataChanged only ever moves from false to true here. A
                                    // report of "false" never clears an earlier "true".
                                    cueObj.DataChanged = cueObj.DataChanged || "true" == val;
                                }
                                child = child.NextSibling;
                            }
                        }
                    }
                    catch (XmlException xe)
                    {
                        ErrorMessage.showMessage(Context, MessageType.Error, "ProcessMsg", String.Format("Xml error in data from {0} {1}:{2}", Name, msg.Code, msg.Data), xe.Message);
                    }
                    // The state is signalled when SignalPropertyChange was true or missing. With
                    // SignalPropertyChange false, it is still signalled if the object is now Fresh
                    // but its cell state differs.
                    if (state || ((cueObj.State == State.Fresh) && (cueObj.State != cueObj.GetCellState(Context).State)))
                    {
                        SignalState();
                    }

                    return true;
                }

                if (msg.Code == "REFQ")
                {
                    Output<SourceContainerDictionary> modifiedContainers = new Output<SourceContainerDictionary>();
                    String outputAvailStatus = "";

                    try
                    {
                        // The modified-upstream check is made only after loading has completed.
                        // Any failure is swallowed, and REFR is always answered, with an empty
                        // status if needed, so the editor is not left waiting.
                        if (DataLoadingComplete)
                        {
                            GetModifiedUpstreamContainersQuery.InvokeAndWait(
                                    Context, 
                                    AcquiredData.Container.ContainerReference, 
                                    modifiedContainers);

                            if (modifiedContainers.Get().Count > 0)
                            {
                                outputAvailStatus = AcquiredData.getRefreshStatusString(Context);
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                    finally
                    {
                        SendCmdAsynch("REFR", outputAvailStatus);
                    }

                    return true;
                }

                if (msg.Code == "REFC")
                {
                    Console.WriteLine("Refresh Cell command recieved!");
                    ThreadWrapper refresh = new ThreadWrapper(
                        new ParameterizedThreadStart(PerformRefresh));
                    refresh.Start();
                    return true;
                }

                if (msg.Code == "QUIT")
                {
                    DebugComms("{0}: Quit request received", Name);
                    // The editor is closing while a send is still waiting during data loading. The
                    // waiting sender is released with CommandFail, and the DONE that may still
                    // follow is marked to be ignored, so it cannot complete a later command.
                    if (!this.DataLoadingComplete && _isWaitingForDone)
                    {
                        lock (_cmdSyncObj)
                        {
                            _isWaitingForDone = false;
                            _lastCommandMessage = msg.Data;
                            LastCommandResult = CommandResult.CommandFail;
                            ++_ignoreDoneMessages;
                            System.Threading.Monitor.PulseAll(_cmdSyncObj);
                        }
                    }
                    AcquiredData.EditorClosedByUser = true;
                    ThreadWrapper quit = new ThreadWrapper(
                        new ParameterizedThreadStart(PerformQuit));
                    quit.Start();
                    return true;
                }
                if (msg.Code == "PTSK" && msg.Data.StartsWith("Log session CCL,"))
                {
                    DebugComms("{0}: CCL Log request received.", Name);
                    LogSessionCCL(msg);
                    return true;
                }
                if (msg.Code == "CUEE")
                {
                    // Ignore this error if we are actively sending a command outside a block                    
                    bool isFatalError = (msg.Data.Contains("ERROR") || msg.Data.Contains("SEVERE") || msg.Data.Contains("INTERNAL"));
                    // When a command is waiting for DONE, a fatal-looking error is stored for
                    // SendCmd to report once DONE arrives, instead of being shown here. Other
                    // errors are shown at once, as Error or Info depending on the same keywords.
                    if (_isWaitingForDone && isFatalError)
                    {
                        _sendCmdErrorMessage = Message.Format(msg.Data.Trim());
                        // No need to display as it is inside a block or should be catched by the _sendcmdErrorMessage handling
                    }
                    else
                    {
                        MessageType messageType;
                        if (isFatalError)
                            messageType = MessageType.Error;
                        else
                            messageType = MessageType.Info;

                        ErrorMessage.showMessage(Context, messageType, Message.Format("{0} Application Error", Name), Message.Format("Application Error in {0}: {1}", Name, msg.Data.Trim()), msg.Data);
                    }
                    // CEDM is always sent back after a CUEE, whether the error was stored or
                    // shown.
                    SendCmdAsynch("CEDM", "");
                    return true;
                }
                if( msg.Code == "REXF" )
                {
                    AcquiredData.RegisterExternalFileFromXml(msg.Data);
                    return true;
                }
                // Message was not processed
                return false;
            }
        }


        private void DisplayPerformSaveErrorMessage(String errorMsg)
        {
            ErrorMessage.showMessage(Context, MessageType.Error, "PerformSave", Message.Format("An error occurred while {0} was requesting a Project Save.", Name), errorMsg);
        }
        private void PerformSave(object parameter)
        {
            string errorMsg = "";
            try
            {
                using (CommandBlock())
                {
                    UIManager.Instance.InvokeOperation(typeof(Melmedex.UI.Standard.SaveProjectOperation));
                }
            }
            catch (Melmedex.Core.Commands.CommandFailedException ex)
            {
                errorMsg = ex.Message;
            }
            catch (System.ApplicationException aex)
            {
                errorMsg = aex.Message;
            }
            catch (Melmedex.Core.Commands.ApplicationBusyException abe)
            {
                errorMsg = abe.Message;
            }
            catch (Melmedex.Core.Commands.FrameworkBusyException fbe)
            {
                errorMsg = fbe.Message;
            }
            catch (System.Exception ex)
            {
                errorMsg = ex.Message;
            }
            if (errorMsg.Length > 0)
            {
                DisplayPerformSaveErrorMessage(errorMsg);
            }
        }

        private void PerformRefresh(object parameter)
        {
            string errorMsg = "";
            Operation refreshOperation = null;
            try
            {
                IFullContext fullContext = JournalContext;
                string opName = "Refresh";
                if (refreshOperation == null)
                {
                    refreshOperation = new Operation(() =>
                    {
                        using (CommandBlock())
                        {
                            var componentRefs = GetComponentsForContainerQuery.InvokeAndWait(Context, AcquiredData.Container.ContainerReference, false);
                            foreach (var componentRef in componentRefs)
                            {
                                RefreshComponentCommand.InvokeAndWait(JournalContext, componentRef);
                            }
                        }
                    });
                }
                fullContext.InvokeOperation(opName, refreshOperation);
            }
            catch (Melmedex.Core.Commands.CommandFailedException ex)
            {
                errorMsg = ex.Message;
            }
            catch (System.ApplicationException aex)
            {
                errorMsg = aex.Message;
            }
            catch (Melmedex.Core.Commands.ApplicationBusyException abe)
            {
                errorMsg = abe.Message;
            }
            catch (Melmedex.Core.Commands.FrameworkBusyException fbe)
            {
                errorMsg = fbe.Message;
            }
            catch (System.Exception ex)
            {
                errorMsg = ex.Message;
            }
            if (errorMsg.Length > 0)
            {
                ErrorMessage.showMessage(Context, MessageType.Error, "PerformRefresh", Message.Format("An error occurred while {0} was refreshing its data.", Name), errorMsg);
            }
        }

        private void DisplaySaveDataErrorMessage(String errorMsg)
        {
            ErrorMessage.showMessage(Context, MessageType.Error, "SaveData", Message.Format("An error occurred while {0} was saving its data.", Name), errorMsg);
        }
        private void SaveData(object parameter)
        {
            string errorMsg = "";
            try
            {
                using (CommandBlock())
                {
                AcquiredData.SaveAllData(Context);
                }
            }
            catch (Melmedex.Core.Commands.CommandFailedException ex)
            {
                errorMsg = ex.Message;
            }
            catch (System.ApplicationException aex)
            {
                errorMsg = aex.Message;
            }
            catch (Melmedex.Core.Commands.ApplicationBusyException abe)
            {
                errorMsg = abe.Message;
            }
            catch (Melmedex.Core.Commands.FrameworkBusyException fbe)
            {
                errorMsg = fbe.Message;
            }
            catch (System.Exception ex)
            {
                errorMsg = ex.Message;
            }
            if (errorMsg.Length > 0)
            {
                DisplaySaveDataErrorMessage(errorMsg);
            }
        }

        private void PerformQuit(object parameter)
        {
            // A command block should be running to shut down
            if (_block == null)
                _block = new MultipleCommandBlock(null);

            string errorMsg = "";
            try
            {
                StartCommandBlock(-1);
                ExitExternalAppInvoker.InvokeAndWait(JournalContext, AcquiredData.Container.ContainerReference);
            }
            catch (Melmedex.Core.Commands.CommandFailedException ex)
            {
                errorMsg = ex.Message;
            }
            catch (System.ApplicationException aex)
            {
                errorMsg = aex.Message;
            }
            catch (Melmedex.Core.Commands.ApplicationBusyException abe)
            {
                errorMsg = abe.Message;
            }
            catch (Melmedex.Core.Commands.FrameworkBusyException fbe)
            {
                errorMsg = fbe.Message;
            }
            catch (System.Exception ex)
            {
                errorMsg = ex.Message;
            }
            if (errorMsg.Length > 0)
            {
                ErrorMessage.showMessage(Context, MessageType.Error, "PerformQuit", Message.Format("An error occurred while {0} was requesting to close.", Name), errorMsg);
            }
        }

        private void PerformRequestACLERelease(object parameter)
        {
            // This is a special case - when the application yields the ACLE, we need a
            // way to send a message to the application to indicate that - it can't be sent
            // in the normal commmand format because it does not use a block, and would cause
            // a reacquisition, creating an infinite perpetrual motion machine of the second kind

            _requestingALCERelease = true;
            string errorMsg = "";
            // The previous readiness is captured once the lock is taken. It is restored
            // afterwards, so this release does not leave the sender permanently blocked or wrongly
            // unblocked.
            bool prevReadyToSend;
            lock (_cmdSyncObj)
            {
                prevReadyToSend = _isReadyToSend; // Record whether we could send anything
                // Instruct the program to wait until the app tells us it is ready
                _isReadyToSend = false;
                try
                {
                    if (ActiveAppChannel == null)
                        throw new System.InvalidOperationException(Message.Format("{0} has terminated before command could be sent.", Name));

                    // Causes the ALCE to yield locking
                    Context.EventManager.PublishAndWait(
                        new RequestAcleReleaseEvent("CFX"));
                }
                catch (Exception ex)
                {
                    errorMsg = ex.Message;
                }
                finally
                {
                    _requestingALCERelease = false;
                    // This lock is re-entered on a monitor the thread already holds, which is
                    // allowed for a C# lock. The DONE written here is a reply to the app's release
                    // request, not the normal command path.
                    lock (_cmdSyncObj)
                    {
                        // We must reset the state so that nobody thinks we are holding a lock
                        if (ActiveAppChannel != null)
                            ActiveAppChannel.WriteMessage(new Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol.Message("DONE", ""));

                        // Restore the ready to send state
                        _isReadyToSend = prevReadyToSend;
                        System.Threading.Monitor.PulseAll(_cmdSyncObj);
                    }
                }
            }
            if (errorMsg.Length > 0)
            {
                ErrorMessage.showMessage(Context, MessageType.Warning, "PerformRequestACLERelease", Message.Format("An error occurred while {0} was requesting an ACLE release.", Name), errorMsg);
            }
        }

        public virtual void SignalState()
        {
            // This is an indirect response to a change in state on the remote app side
            if (HasAcquiredData())
                AcquiredData.SignalEditorChange(Context);
            else
                throw new ApplicationException("Cannot signal state: no acquired data.");
        }

        public virtual CommandResult SendCCL(string ccl)
        {
            //by default we want ignoreCUEErrorDuringSend cmd to be true for cclEditor to get applied.
            return SendCCL(ccl, true);
        }

        public virtual CommandResult SendCCL(string ccl, bool ignoreCUEErrorDuringSendCmd)
        {
            if (!Running)
                throw new InvalidOperationException("Cannot Send CCL: application not running.");
            
            // Inside a NoACLEBlock, every CCL is routed through the no-ACLE variant, whatever the
            // ignore flag passed in.
            if (NoACLERequired)
                return SendCCLNoACLE(ccl);

            CommandResult ret = CommandResult.CommandSuccess;
            // An empty string sends nothing and returns CommandSuccess.
            if (ccl.Length > 0)
                ret = SendCmd("PTSK", "Parse CCL," + ccl, ignoreCUEErrorDuringSendCmd);
            return ret;
        }

        //This is a special case for file mapping
        public virtual CommandResult SendFileMap(string map)
        {
            if (!Running)
                throw new InvalidOperationException("Cannot Send filemap: application not running.");

            CommandResult ret = CommandResult.CommandSuccess;
            if (map.Length > 0)
                ret = SendCmd("XFMP", map);
            return ret;
        }

        public virtual CommandResult SendCCLNoACLE(string ccl)
        {
            //by default we want ignoreCUEErrorDuringSend cmd to be true for cclEditor to get applied.
            return SendCCLNoACLE(ccl, true);
        }

        public virtual CommandResult SendCCLNoACLE(string ccl, bool ignoreErrors)
        {
            if (!Running)
                throw new InvalidOperationException("Cannot Send CCL: application not running.");

            CommandResult ret = CommandResult.CommandSuccess;
            if (ccl.Length > 0)
                ret = SendCmd("PTSK", "Parse CCL no ACLE," + ccl, ignoreErrors);
            return ret;
        }

        public virtual void SendRequestACLERelease()
        {
            if (!Running)
                throw new System.InvalidOperationException("Cannot Send ACLE release: application not running.");
            // If a release is already being handled because the app asked for it, no RELA is sent
            // back. Sending one would start the cycle described in PerformRequestACLERelease.
            if (! _requestingALCERelease)
            {
                try
                {
                    HandleErrorCondition(SendCmd("RELA", "", 1000), Message.Format("Error requesting release of ACLE."));
                }
                catch (Melmedex.Core.Commands.ApplicationBusyException)
                {
                    // Don't care if the app didn't respond
                }
            }
        }
        internal static int ApplicationResponseTimeout = getAppResponseTimeout();
        private static int getAppResponseTimeout()
        {
            int timeoutInMillisecs = 3000;

            string timeoutString = Environment.GetEnvironmentVariable("WB_CFX_APPLICATION_TIMEOUT");
            int overrideTimeout;
            // A missing or non-numeric value keeps the 3000 ms default. For example,
            // WB_CFX_APPLICATION_TIMEOUT=10000 makes the busy check wait 10 s.
            if (!string.IsNullOrEmpty(timeoutString) && Int32.TryParse(timeoutString, out overrideTimeout))
            {
                Console.WriteLine("CFX: Overriding default app timeout value with " + overrideTimeout);
                timeoutInMillisecs = overrideTimeout;
            }
            return timeoutInMillisecs;
        }

        public void CheckIfAppBusy()
        {
            // Opening the block sends SBLK with this timeout. If the app does not answer in time,
            // SendCmd throws ApplicationBusyException.
            using (CommandBlock(ApplicationResponseTimeout))
            {
                // No need to do any operation here as the timeout setup in CommandBlock()
                // will do the work of checking if application is busy or not.
            }
        }
        public virtual void StartCommandBlock(int timeout)
        {
            if (!Running)
                throw new CUEApplicationProxy.ApplicationNotRunningException();
            HandleErrorCondition(SendCmd("SBLK", "", timeout), Message.Format("An error was encountered during communications."));
        }
        public virtual void EndCommandBlock()
        {
            if (Running)
            {
                try
                {
                    SendCmd("EBLK", "");
                    
                }
                catch (System.InvalidOperationException ex)
                {
                    DebugComms(Message.Format("Could not send {0} command due to exception: {1}", "EBLK", ex.ToString()));
                    // If the client tells us to end the command block
                    // but we don't respond to that, and are not running, just ignore
                }
            }
            // _block is cleared even when EBLK could not be sent, so the next CommandBlock call
            // starts a new block.
            _block = null;
        }
        public System.IDisposable CommandBlock()
        {
            return CommandBlock(-1);
        }
        public System.IDisposable CommandBlock(int timeout)
        {
            MultipleCommandBlock newBlock = null;
            // Start the command block if we are not already in one
            if (_block == null)
            {
                newBlock = new MultipleCommandBlock(this);
                // _block is only assigned after SBLK succeeds. If the start throws, later calls
                // still try to open a fresh block.
                StartCommandBlock(timeout);
                _block = newBlock;
            }
            else
                newBlock = new MultipleCommandBlock(null);
            return newBlock;

        }
        public System.IDisposable NoACLEBlock()
        {
            ACLEFreeCommandBlock newBlock = null;
            // This follows the same nesting rule as CommandBlock. Only the outermost NoACLEBlock
            // is recorded and makes NoACLERequired true.
            if (_noACLEBlock == null)
            {
                newBlock = new ACLEFreeCommandBlock(this);
                _noACLEBlock = newBlock;
            }
            else
                newBlock = new ACLEFreeCommandBlock(null);
            return newBlock;
        }
        public void UseACLE()
        {
            _noACLEBlock = null;
        }
        protected CommandResult SendCmd(string code, string data)
        {
            return SendCmd(code, data, -1);
        }
        protected CommandResult SendCmd(string code, string data, int maxWait)
        {
            return SendCmd(code, data, maxWait, true);
        }
        private CommandResult SendCmd(string code, string data, bool ignoreCUEErrorDuringSendCmd)
        {
            return SendCmd(code, data, -1, ignoreCUEErrorDuringSendCmd);
        }
        private CommandResult SendCmd(string code, string data, int maxWait, bool ignoreCUEErrorDuringSendCmd)
        {
            DebugComms("{0} About to send command {1}/{2}", Name, code, data);
            lock (_cmdSyncObj)
            {
                int waitTime = maxWait;
                if (waitTime < 0)
                    waitTime = -1;

                // A negative maxWait becomes -1, which Monitor.Wait treats as an infinite wait.
                // The loop ends once the sender is marked ready, or when a timed wait runs out
                // without a pulse. If Wait returns false while _isReadyToSend is still false, the
                // check below throws ApplicationBusyException.
                while (_isReadyToSend == false && System.Threading.Monitor.Wait(_cmdSyncObj, waitTime))
                {
                    ;
                }
                if (!_isReadyToSend)
                {
                    DebugComms("Aborting cmd because of app is busy servicing another request");
                    throw new Core.Commands.ApplicationBusyException(Message.Format("{0} is currently busy and cannot process the request.", Name));
                }
                // A command only waits for a DONE reply when Start was called with
                // waitForCommands. Otherwise _isWaitingForDone stays false, the wait loop below is
                // skipped, and the result returned is whatever LastCommandResult already held.
                _isWaitingForDone = _waitForCommands;
                _isReadyToSend = false;

                if (ActiveAppChannel == null)
                    throw new System.InvalidOperationException(Message.Format("Application has terminated before command could be sent."));

                bool completed = false;
                try
                {
                    ActiveAppChannel.WriteMessage(new Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol.Message(code, data));

                    DebugComms("{0}: Command {1} sent...", Name, code);
                    while (_isWaitingForDone)
                    {
                        if (!System.Threading.Monitor.Wait(_cmdSyncObj, waitTime))
                            break;
                    }
                    // This is the timeout path. The DONE for this command may still arrive later,
                    // so it is counted in _ignoreDoneMessages and the reader thread will swallow
                    // it. Without the count, a late DONE would complete the next command early and
                    // give it this command's result.
                    if (_isWaitingForDone)
                    {
                        // For example, if two commands time out in a row the count becomes 2, and
                        // the next two DONE messages are dropped without changing
                        // LastCommandResult.
                        ++_ignoreDoneMessages;
                        _isWaitingForDone = false;
                        _isReadyToSend = true;
                        DebugComms("Aborting cmd because of timeout");
                        throw new Core.Commands.ApplicationBusyException(Message.Format("{0} is currently busy and cannot process the request.", Name));
                    }
                    completed = true;

                    // Was there a failure?
                    if (_sendCmdErrorMessage != null)
                    {
                        DebugComms(_sendCmdErrorMessage);
                        // Bring any errors/warnings etc in cmd output onto Wb output
                        HandleApplicationMessages(_sendCmdErrorMessage);

                        if (ignoreCUEErrorDuringSendCmd)
                        {
                            // We have displayed any output, so users will also have notices of
                            // the error in the app if they want to see it.
                            ErrorMessage.showMessage(Context, MessageType.Error, Message.Format("{0} Application Error", Name), Message.Format("Application error(s) occurred in {0}.  To view the full message please click 'Show Details' or review in the Messages window.", Name), _sendCmdErrorMessage);
                        }
                        else
                            throw new System.ApplicationException(
                                Message.Format("Application error(s) occurred in {0}.  Please see the messages view for further details.",
                                    Name));
                    }
                }
                finally
                {
                    // The error text set by a CUEE message is cleared on every exit path, so it
                    // cannot be reported against a later command. Readiness is only restored when
                    // the command completed. On the timeout path it was already set above, and on
                    // an exception from WriteMessage the sender stays marked busy.
                    _sendCmdErrorMessage = null;
                    if (completed)
                    {
                        DebugComms("{0}: Command {1} completed!", Name, code);
                        _isReadyToSend = true;
                        System.Threading.Monitor.PulseAll(_cmdSyncObj);
                    }
                }
                return LastCommandResult;
            }
        }
        public MessageType HandleApplicationMessages(string errorMessage)
        {
            MessageType convertedMessageType = MessageType.Info;
            string re = String.Format("({0})|({1})|({2})|({3})|({4})",
                "ERROR",
                "WARNING",
                "INFORMATION",
                "SEVERE",
                "INTERNAL");
            // Regex.Split keeps the captured keywords as their own items. The text that follows
            // each keyword is published at the matching level.
            string[] parts = System.Text.RegularExpressions.Regex.Split(errorMessage, re);
            for (int i = 0; i < parts.Length; i++)
            {
                try
                {
                    string part = parts[i].Trim();
                    switch (part)
                    {

                        case "WARNING":
                        case "INTERNAL":
                            // ++i skips past the text just published. A keyword that comes last
                            // makes parts[++i] go out of range, and the catch below drops it.
                            Melmedex.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishWarningMessage(parts[++i].Trim());
                            break;
                        case "ERROR":
                        case "SEVERE":
                            Melmedex.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishErrorMessage(parts[++i].Trim());
                            break;
                        case "INFORMATION":
                            Melmedex.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishInfoMessage(parts[++i].Trim());
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception)
                {
                    //Not much can be done if an exception happens
                }
            }
            // This always returns Info, since convertedMessageType is never changed.
            return convertedMessageType;
        }


        protected void SendCmdAsynch(string code, string data)
        {
            DebugComms("{0} About to send command {1}/{2} asynchronously", Name, code, data);
            lock (_cmdSyncObj)
            {

                // The ready flag is set back to true after the write without waiting for a DONE.
                // This means a pending blocked SendCmd may take its turn right after this async
                // send.
                _isReadyToSend = false;

                if (ActiveAppChannel == null)
                    throw new System.InvalidOperationException(Message.Format("Application has terminated before command could be sent."));

                ActiveAppChannel.WriteMessage(new
                Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol.Message(code, data));
                DebugComms("{0}: Command {1} sent...", Name, code);
                _isReadyToSend = true;
                System.Threading.Monitor.PulseAll(_cmdSyncObj);

            }
        }
        #endregion

        #region Support for protocol Handling
        public virtual bool ChangeParameterValue(ParamInfo param)
        {
            bool affectsState = false;

            // Parameter changes affect state if the value is different, and to be different
            // the quantities must be non null, and the quantity must be different
            if ((null == param.LastAppliedValue) ||
                (param.Quant.CompareTo(param.LastAppliedValue) != 0 ))
            {
                affectsState = true;
            }

            if (!Running)
                throw new ApplicationException("Cannot change parameter value without running application.");

            System.Text.StringBuilder cclCmd = new System.Text.StringBuilder();
            // For example, parameter P1 with value "2 [m]" sends ">setWBParameter P1 = 2 [m]"
            // followed by a newline.
            cclCmd.Append(">setWBParameter ");
            cclCmd.Append(param.Name);
            cclCmd.Append(" = ");
            cclCmd.Append(param.QuantValue);
            cclCmd.Append("\n");

            // Run silently to avoid sending output results etc
            // even if changing no values.
            SendCCL(cclCmd.ToString());

            return affectsState;
        }

        protected void Shutdown()
        {

            if (Running)
            {
                DebugComms("{0}: Shutdown.", Name);
                SendCmd("QUIT", "");
            }
        }

        public void ShutDownIfPossible()
        {
            try
            {
                using (CommandBlock(ApplicationResponseTimeout))
                {
                    DebugComms("{0}: Shutdown.", Name);

                    if (HasAcquiredData())
                        {
                        AcquiredData.ForceProxyRelease();
                    }
                    else
                    {
                        SendCmd("QUIT", "");
                    }
                }
            }
            catch (CUEApplicationProxy.ApplicationNotRunningException) { }
        }

        #endregion

        #region Overrides from ApplicationProxy Interface
        public override void SetModeHint(string modeHint)
        {

            if (modeHint == "nogui")
            {
                NoGui = true;
            }
            else if (! UIManager.IsRunningInteractively)
            {
                NoGui = true;
            }
            else
                base.SetModeHint(modeHint);
        }
        public override void ReleaseData()
        {
            base.ReleaseData();
            Shutdown();

        }
        public override void SetEditorTitle(string title)
        {
            DebugComms("{0}: Set editor title: {1}", Name, title);
            try
            {
                // This uses a short 100 ms wait. A busy app simply misses the title update.
                SendCmd("WTTL", title, 100);
            }
            catch (Melmedex.Core.Commands.ApplicationBusyException)
            {
                // If this times out, it doesn't matter
               
            }
        }

        protected virtual void SendFileDialogCommand(string command, string data)
        {
            try
            {
                DebugComms("{0}: {1} {2}", Name, command, data);
                SendCmd(command, data, 100);
            }
            catch (Melmedex.Core.Commands.ApplicationBusyException)
            {
                // If this times out, it doesn't matter
               
                
            }
        }
        public override void SetFileDialogProjectDirs(List<string> projectDirs)
        {
            // Send the command with a comma separator
            SendFileDialogCommand("FDPD", string.Join(",", projectDirs.ToArray()));
        }
        public override void SetFileDialogDefaultOpenDir(string fileDialogDefaultOpenDir)
        {
            SendFileDialogCommand("FDOD", fileDialogDefaultOpenDir);
        }
        public override void SetFileDialogDefaultSaveDir(string fileDialogDefaultSaveDir)
        {
            SendFileDialogCommand("FDSD", fileDialogDefaultSaveDir);
        }

        internal override void HandleErrorCondition(CommandResult result, string msg)
        {
            // Any text from the last DONE reply is added to the message, so the app's own reason
            // shows with the error.
            if (!String.IsNullOrEmpty(_lastCommandMessage))
            {
                msg += "\n" + _lastCommandMessage;
            }
            base.HandleErrorCondition(result, msg);
            
        }

        internal void BringEditorToFront()
        {
            if (_externalProcessID > 0)
            {
                System.Diagnostics.Process ExtProc = System.Diagnostics.Process.GetProcessById(_externalProcessID);
                WinOsWinMgr.BringWindowToTop(ExtProc.MainWindowHandle);
            }
        }

        internal string ParseCCLFileName(string filename)
        {
               /* Replace all ',' characters with '\,'*/
               return filename.Replace(",", "\\,");
        }
        #endregion

        #region Exceptions
        // This exception should be used if we need to do special processing in a catch clause rather than simply
        // letting the exception propagate up        
        class ApplicationNotRunningException : System.InvalidOperationException
        {
            public ApplicationNotRunningException()
            {
            }
        }
        #endregion
    }
}
