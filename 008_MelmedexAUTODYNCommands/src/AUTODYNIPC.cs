/*
 * Launches an external executable, opens an IPC link to it through a listener and runs a
 * background thread that turns the child's tagged string messages into project data updates,
 * progress reports, state changes and signalled events. A launch method first reserves a port by
 * bumping a shared port file (GetIPCPort(true) leads to SetIPCPort), then starts the process.
 * StartIPC then reuses the cached static port, waits for the child to connect and starts
 * MonitorAUTODYN with the context and this instance. The monitor loop polls its stop event every
 * 10 ms, reads one message per pass and dispatches on the tag, ending when StopIpc signals or when
 * the process Exited handler flags an exit. Callers coordinate with the loop through public
 * ManualResetEvents and flags such as _bRunFailed that the loop sets.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using System.Text;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Framework;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.ServiceProviders;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Standard;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melviren.IPCBase;

using Melmedex.AUTODYN.DataModel;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// One instance serves one child process and one solution container, while the static port
    /// state in portNo is shared by every instance in the host process.
    /// </summary>
    public class AUTODYNIPC
    {
        /// <summary>
        /// These three events are set by the monitor loop on PROJ/SAVECOMPLETE, LOAD/COMPLETE and
        /// Exit, and none is created here, so outside code must assign them before the matching
        /// message arrives; the handlers call Set without a null check, and the loop's catch
        /// swallows the resulting exception.
        /// </summary>
        public ManualResetEvent _mreSaveComplete;
        public ManualResetEvent _mreLoadComplete;
        /// <summary>
        /// The handlers null-check this one before Set, so leaving it null simply skips the signal.
        /// </summary>
        public ManualResetEvent _mreNewCAERep;
        public ManualResetEvent _mreExitComplete;

        /// <summary>
        /// Stop signal for the monitor loop, created fresh in StartIPC; the loop keeps running
        /// while each 10 ms wait on it times out.
        /// </summary>
        private ManualResetEvent _mreMonitorAUTODYN;
        /// <summary>
        /// Set by the monitor thread just before it returns; StopIpc waits on it for up to 8000 ms.
        /// </summary>
        private ManualResetEvent _mreMonitorThreadExited;
        
        /// <summary>
        /// Created in StartIPC; Reset aborts it if still alive and clears it.
        /// </summary>
        private ThreadWrapper _monitorThread; //wraps the method MonitorAUTODYN

        private DataContainerReference _dcrSolution; //a reference to the solution DataContainer
        private DataContainerReference _dcrMaterial; //reference to the Material file DataContainer
        /// <summary>
        /// Only stored and returned through SetResultsDCR/GetResultsDCR in this class.
        /// </summary>
        private DataContainerReference _dcrResults;

        private string _cwd; //User's present working directory
        /// <summary>
        /// Set by StartAUTODYNProcess; its Exited event feeds bDoExit and iDoExitId.
        /// </summary>
        private Process _AUTODYNProcess;
        /// <summary>
        /// Set on a PROJ/RUNNING message and cleared on PROJ/RUNCOMPLETE; only while it is set does
        /// RUNCOMPLETE finish the progress task and write the results state.
        /// </summary>
        private bool bExternalProgress = false;

        /// <summary>
        /// Signalled when a run ends: on RUNCOMPLETE, on a load failure, on a transfer error or on
        /// process exit; it is null-checked at every place it is set.
        /// </summary>
        public ManualResetEvent _mreRunComplete;
        /// <summary>
        /// Set on the AVS1 tag without a null check, so it must be assigned before that message
        /// arrives.
        /// </summary>
        public ManualResetEvent _mreAvsStartup;

        /// <summary>
        /// Written by the Exited handler and polled by the monitor loop; iDoExitId lets the loop
        /// act only when the exit belongs to the process currently held.
        /// </summary>
        public bool bDoExit = false;
        public int iDoExitId = -1;

        /// <summary>
        /// Set true on load failure, on a transfer error or on process exit; RUNCOMPLETE reads it
        /// to choose Error or Updated for the results state.
        /// </summary>
        public bool _bRunFailed;

        /// <summary>
        /// Driven by the RUNNING, PROG and RUNCOMPLETE handlers; RUNNING creates it if it is still
        /// null.
        /// </summary>
        public IProgressMonitor _progMon = null;
        /// <summary>
        /// Progress value at the last forwarded update; PROG forwards only increases above 0.99
        /// measured from this value.
        /// </summary>
        public double dLastDip = 0;
        /// <summary>
        /// Connection handed back by the listener in StartIPC; it is null until then and again
        /// after Reset.
        /// </summary>
        public IIpcConnectionInterop _ipcinter;

        /// <summary>
        /// Set by the ADS tag with the exact text Started; IsLinkActive returns it and Reset clears
        /// it.
        /// </summary>
        public bool bADStartLinked = false;
        /// <summary>
        /// Created for each launch to watch the launch directory; PRJ messages pass it another
        /// directory.
        /// </summary>
        public DirectoryMonitor _directoryMonitor;
        /// <summary>
        /// Set true when a REFRESH message starts reloading the setup.
        /// </summary>
        public bool bRefreshing;

        /// <summary>
        /// When true, NEWF messages are ignored and the solution's file name and reference stay as
        /// they were.
        /// </summary>
        public bool bStartedWithFile = false;

        /// <summary>
        /// Sends one tagged string whenever a connection object exists and swallows any exception
        /// from the send, so callers get no failure signal; unlike SendString it checks neither the
        /// process nor IsOpen.
        /// </summary>
        public void SendMessageToAd(string tag, string msg)
        {
            try
            {
                if (_ipcinter != null)
                {
                    _ipcinter.SendString(tag, msg);
                    Console.WriteLine("ADIPC->Sent[{0}]:[{1}]", tag, msg);
                }
            }
            catch (Exception ex) {; }
        }
        #region Properties

        public ManualResetEvent MonitorRunCompleteEvent
        {
            get { return _mreRunComplete; }
        }

        public ManualResetEvent MonitorAvsStartup
        {
            get { return _mreAvsStartup; }
        }

        public bool HasRunFailed
        {
            get { return _bRunFailed; }
        }

        public ManualResetEvent MonitorSaveCompleteEvent
        {
            get { return _mreSaveComplete; }
        }

        public ManualResetEvent MonitorLoadCompleteEvent
        {
            get { return _mreLoadComplete; }
        }
        public ManualResetEvent MonitorExitCompleteEvent
        {
            get { return _mreExitComplete; }
        }

        public ManualResetEvent MonitorAUTODYNEvent
        {
            get { return _mreMonitorAUTODYN; }
        }

        public ManualResetEvent MonitorThreadExitedEvent
        {
            get { return _mreMonitorThreadExited; }
        }

        /// <summary>
        /// The only settable event; every handler that uses it null-checks it first.
        /// </summary>
        public ManualResetEvent MonitorNewCAERepEvent
        {
            get
            {
                return _mreNewCAERep;
            }
            set
            {
                _mreNewCAERep = value;
            }
        }

        public ThreadWrapper MonitorThread
        {
            get{ return _monitorThread;}
        }

        public Process AUTODYNProcess
        {
            get { return _AUTODYNProcess; }
        }

        public IIpcConnectionInterop IpcConnection
        {
            get { return _ipcinter; }
        }

        #endregion

        #region Public Member Functions

        /// <summary>
        /// Kills the child only if it is still running; the console line records that a forced stop
        /// was needed.
        /// </summary>
        public void KillAUTODYNProcess()
        {
            if ((_AUTODYNProcess != null) && (!_AUTODYNProcess.HasExited))
            {
                _AUTODYNProcess.Kill();
                Console.WriteLine("AUTODYN process was killed.  This may indicate a hang or crash on exit within the AUTODYN application.");                
            }
        }

        //create IPC with listener
        public void StartIPC(IFullContext context)
        {
            try
            {
                // The default wait for the child to connect is 60 seconds, and a value from the
                // environment replaces it.
                Int32 iTimeOut = 60;//seconds;
                string sTimeOut = System.Environment.GetEnvironmentVariable("AUTODYN_IPC_TIMEOUT");
                // The upper-case variable wins; the lower-case spelling is read only when the
                // upper-case one is unset. A non-numeric value throws and is passed on by the
                // catch below.
                if (sTimeOut == null)
                {
                    sTimeOut = System.Environment.GetEnvironmentVariable("autodyn_ipc_timeout");
                    if(sTimeOut != null)
                    {
                        iTimeOut = Convert.ToInt32(sTimeOut);
                    }
                }else
                    iTimeOut = Convert.ToInt32(sTimeOut);

                // Passing false reuses the port that the launch method already cached with
                // GetIPCPort(true), so the listener opens on the same port that was given to the
                // child on its command line; only with no cached port is a new one reserved.
                string sPort = GetIPCPort(false);
                IIpcListenerInterop ipcListenerInterop= new ListenerImpl();
                ipcListenerInterop.SetIpcPort(sPort);
                uint uiTimeOut = (UInt32)iTimeOut; //Wait for seconds for connection by other side
                // Blocks until the child connects or the timeout passes, then hands the connection
                // back in _ipcinter.
                ipcListenerInterop.WaitForConnection(uiTimeOut, out _ipcinter);
                ipcListenerInterop.GetIpcPort(out sPort); //Get the port number alloted to connection
                ipcListenerInterop.CloseListeningPort(); //Close listening port

                // Fresh unsignalled events are made for each start, so a stop signal left over
                // from an earlier session cannot end the new loop at once.
                _mreMonitorAUTODYN = new ManualResetEvent(false);
                _mreMonitorThreadExited = new ManualResetEvent(false);

                // MonitorAUTODYN is static, so it gets a list of context and this, in that order,
                // and casts the items back by position.
                _monitorThread = new ThreadWrapperWithContext(MonitorAUTODYN, context);
                List<object> lstParms = new List<object>();
                lstParms.Add(context);
                lstParms.Add(this);
                _monitorThread.Start(lstParms);
            }
            catch (Exception ex)
            {
                // Exceptions whose source is the IPC library become a WarningException with a
                // message for the user; anything else, such as a non-numeric timeout value, is
                // rethrown unchanged.
                if (ex.Source == "Melviren.IPCBase")
                {
                    throw new WarningException("Interprocess Communications failed to establish with the AUTODYN Application.\nYou may have to close the application by hand.");
                }
                throw;
            }
        }

        /// <summary>
        /// The public stop waits for the monitor thread; the loop itself calls StopIpc(false)
        /// instead, because waiting on its own exit event would only use up the full timeout.
        /// </summary>
        public void StopIPC()
        {
            StopIpc(true);
        }

        private void StopIpc(bool waitForMonitor)
        {
            // Precondition: StartIPC has run, because otherwise this event and _ipcinter are null
            // and the call throws.
            _mreMonitorAUTODYN.Set(); //signal thread that there is no more monitoring to be done

            //Timeout value is arbitrary; AUTODYN posts an exit message to indicate that the IPC interface was shutdown
            if (waitForMonitor)
            {
                // WaitOne returns false if the monitor thread has not signalled its exit within
                // 8000 ms.
                bool timedOut = _mreMonitorThreadExited.WaitOne(8000, false);
                if (!timedOut)
                    Thread.Sleep(0); //No point sleeping in seconds if activated thread may die any time
            }

            _ipcinter.Close(); //close our side (AUTODYN should fail attempt to send messages)

            // When a port reservation is pending, RemovePortFile lowers the open count in the port
            // file or deletes the file, and the pending count is reduced by one.
            if (Utilities.GetRemoveRequestCount() > 0)
            {
                RemovePortFile();
                Utilities.DelRemoveRequest();
            }

            _mreMonitorAUTODYN.Set(); //signal our thread to exit and kill thread
        }

        /// <summary>
        /// Thread body whose argument is the two-item list built in StartIPC. It ends when the stop
        /// event is set, when the child's exit is flagged, or when a UserReadableFailureException
        /// escapes; only the first two paths reach the final Set of MonitorThreadExitedEvent.
        /// </summary>
        public static void MonitorAUTODYN(object obj)
        {
            string tag = null;
            string message = null;

            List<object> oList = (List<object>)(obj);
            IFullContext context = (IFullContext)oList[0];
            AUTODYNIPC ipc = (AUTODYNIPC)oList[1];

            // Each pass waits 10 ms on the stop event, then checks for a flagged exit, then reads
            // and handles one message.
            while (!ipc.MonitorAUTODYNEvent.WaitOne(10, false))
            {
                // Comparing ids means the loop acts only when the process that raised Exited is
                // the one held in _AUTODYNProcess.
                if(ipc.bDoExit && ipc.iDoExitId == ipc._AUTODYNProcess.Id)
                {
                    AUTODYNSolutionDataObject sol = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());
                    // Marks the solution as neither running nor open and reports the run as failed
                    // to anyone waiting on run completion.
                    sol.bIsRunning = false;
                    sol.iOpen = 0;
                    if(ipc._mreRunComplete != null)
                    {
                        ipc._bRunFailed = true;
                        ipc._mreRunComplete.Set();
                    }
                    CloseSetup closesetup = new CloseSetup();
                    closesetup.SolutionDataContainer = ipc.GetSolutionDCR();
                    IProtectedContext pContext = context;
                    try
                    {
                        // Walks ParentContext up to the root, where CloseSetup is then
                        // pretended-invoked; if the walk throws, pContext stays at the last
                        // context it reached.
                        for (; pContext.ParentContext != null; pContext = pContext.ParentContext)
                        {
                        }
                    }
                    catch (Exception)
                    {
                    }
                    pContext.PretendToInvoke(closesetup);
                    // Passes false because this thread is the one that sets the exit event, so
                    // waiting for that event here would block for the whole timeout.
                    ipc.StopIpc(false);
                    if (context != null)
                    {
                        Addin.RemoveIPCForReference(context, sol.GetDataReference());
                    }
                    // Cleared so that a later exit has to raise the flag again; the break then
                    // falls through to signalling the thread's exit.
                    ipc.bDoExit = false;
                    break;
                }
                try
                {
                    
                    // tag and message are declared outside the loop and passed by reference, so
                    // they keep their values from one pass to the next unless this call overwrites
                    // them.
                    ipc.IpcConnection.ReadStringTO(ref tag, ref message, 5);
                    string msg = "IPC->[ " + tag + " ]-> " + message;
                    Console.WriteLine(msg);

                    // Tags not listed fall through the switch with no action.
                    switch (tag)
                    {
                        case "AVS1":
                            ipc._mreAvsStartup.Set();
                            break;
                        case "WBR":
                            AUTODYNSolutionDataObject wbsol = 
                                Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());
                            wbsol.bWasBatchRunner = true;
                            break;
                        case "MOD":
                            // Values 0 and 2 mark the solution dirty and any other integer marks
                            // it clean; a non-numeric message throws and is swallowed by the
                            // loop's catch.
                            int iMod = Convert.ToInt32(message);
                            AUTODYNSolutionDataObject sol = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());
                            if ((iMod == 0) || (iMod == 2))
                                sol.bIsDirty = true;
                            else
                                sol.bIsDirty = false;
                            break;
                        case "Exit":
                            // Releases anyone waiting on exit and removes this IPC's registration
                            // for the solution's data reference.
                            ipc._mreExitComplete.Set();
                            AUTODYNSolutionDataObject solex = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());
                            Addin.RemoveIPCForReference(context, solex.GetDataReference());
                            break;
                        case "OLD":
                            // Only UPGRADED acts: the old extension is dropped and _0.ad appended
                            // in the same folder, so dir\model.ad becomes dir\model_0.ad, which is
                            // then registered and stored as the solution's file reference.
                            if (message == "UPGRADED")
                            {
                                AUTODYNSolutionDataObject sol2 = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());

                                string sFileNameOld = sol2.FileName;
                                string sFileNewOnly = Path.GetFileNameWithoutExtension(sFileNameOld);
                                string sDirName = Path.GetDirectoryName(sFileNameOld);
                                string sFileNew = sFileNewOnly + "_0.ad";
                                string sFileNewFull = sDirName + "\\" + sFileNew;
                                sol2.FileName = sFileNewFull;
                                //register new file
                                DataReference datRefNew = RegisterFileCommand.InvokeAndWait(context, sFileNewFull, null, null);
                                sol2.FileReference = datRefNew;
                            }
                            break;
                        case "ADNM":
                            // The user is told that no mesh came from the linked analysis.
                            StandardMessageEvent eveNoMesh = new StandardMessageEvent(MessageType.Error, "Error", "AUTODYN", "No mesh was transfered from the linked analysis", "");
                            EventManager.FrameworkInstance.PublishAndWait(eveNoMesh);
                            break;
                        case "ADF":
                            // The message carries a file path, which is registered with the .fil
                            // file type; its name is cached on Addin, it becomes the solution's
                            // file reference, and the remap state is then marked updated.
                            DataReference dataFileType = null;
                            DataReference dataFileRef = null;

                            //get the AUTODYN file type
                            string sFileExtensionMat = ".fil";
                            dataFileType = Addin.GetAUTODYNFileTypeRef(context, sFileExtensionMat);

                            //get/create the Data Reference for the Material File
                            dataFileRef = RegisterFileCommand.InvokeAndWait(context, message, null, dataFileType);
                            DataReference dataReference = dataFileRef;
                            Addin._MaterialFileName = dataReference.Name;

                            //let the model know we have it
                            DataContainerReference dcrcell = ipc.GetSolutionDCR();
                            AUTODYNSolutionDataObject sol3 = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, dcrcell);
                            sol3.FileReference = dataReference;

                            Addin.SetSolutionState(context, SolutionStateType.eRemapState, State.Updated, dcrcell);

                            Utilities.SetStatesUpdated(context, dcrcell);
                            break;
                        case "ADRF":
                            // The file type comes from the message path's own extension, and the
                            // registered reference is not kept.
                            string sFileExtension = Path.GetExtension(message);
                            DataReference dataFileType2 = null;
                            dataFileType2 = Addin.GetAUTODYNFileTypeRef(context, sFileExtension);

                            //get/create the Data Reference
                            RegisterFileCommand.InvokeAndWait(context, message, null, dataFileType2);
                            break;
                        case "ADS":
                            if (message == "Started")
                                ipc.bADStartLinked = true;
                            break;
                        case "PRJ":
                            ipc._directoryMonitor.MonitorDirectory(message);
                            break;
                        case "STAT":
                            // The message has the form StateType-State and is split at the first
                            // '-' only, so eResultsState-Error gives eResultsState and Error; an
                            // unknown name makes Enum.Parse throw, a message without '-' yields
                            // one token so tokens[1] throws, and both exceptions are swallowed by
                            // the loop.
                            string[] tokens = message.Split(new char[] { '-' }, 2);
                            SolutionStateType sst = (SolutionStateType)(System.Enum.Parse(typeof(SolutionStateType), tokens[0]));
                            State state = (State)(System.Enum.Parse(typeof(State), tokens[1]));
                            AUTODYNSolutionDataObject sol4 = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());
                            Addin.SetSolutionState(context, sst, state, ipc.GetSolutionDCR());
                            Utilities.SetStatesUpdated(context, ipc.GetSolutionDCR());
                            if (ipc.MonitorNewCAERepEvent != null)
                                ipc.MonitorNewCAERepEvent.Set();
                            break;
                        case "VIEW":
                            if (UIManager.IsRunningInteractively)
                            {
                                (UIManager.Instance.MainWindow as FrameWindow).Window.BringToFront();
                            }
                            break;
                        case "PROG":
                            AUTODYNSolutionDataObject solProg = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());
                            // Parsed with the invariant culture, so 12.5 reads the same under any
                            // locale. With dLastDip at 10, the value 11.5 advances the task by 1.5
                            // units and moves dLastDip to 11.5, while a following 12.2 only
                            // updates dProgress because 0.7 is not above 0.99.
                            double dVal = Convert.ToDouble(message, CultureInfo.InvariantCulture);
                            solProg.dProgress = dVal;
                            // Needs _progMon to be set, which the RUNNING handler does, and
                            // increments are forwarded only while the monitor's status is Running.
                            if ((dVal - ipc.dLastDip) > 0.99 && (ipc._progMon.ProgressStatus == (ProgressStatus.Running)))
                            {
                                ipc._progMon.UpdateTask((dVal - ipc.dLastDip), null);
                                string output = Message.Format("{0}% Complete", ipc._progMon.CompletedWorkUnits.ToString());
                                ipc._progMon.TaskDetails = output;
                                ipc.dLastDip = dVal;
                            }
                            break;
                        case "NEWF":
                            // A process launched with a file keeps that file, and the name sent
                            // here is ignored.
                            if (ipc.bStartedWithFile)
                                break;
                            DataReference dataRefFile = null;
                            DataReference dataFileType5 = null;
                            string sFileExtension2 = ".ad";
                            dataFileType5 = Addin.GetAUTODYNFileTypeRef(context, sFileExtension2);

                            AUTODYNSolutionDataObject solFile = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());
                            //File name given by user which may not contain illegal autodyn characters
                            string sUniqueID = ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, ipc.GetSolutionDCR());
                            string sActiveDir = context.Project.FileManager.GetActiveAddinDirectoryPath(sUniqueID, "ATD");
                            // The file is placed in the container's active add-in directory as the
                            // message text plus _0.ad, so the message impact gives
                            // <dir>\impact_0.ad; the new name is then registered and sent back as
                            // the window title.
                            solFile.FileName = (sActiveDir + "\\" + message + "_0.ad");
                            solFile.Directory = sActiveDir;
                            dataRefFile = RegisterFileCommand.InvokeAndWait(context, solFile.FileName, null, dataFileType5);
                            solFile.FileReference = dataRefFile;
                            Utilities.SendWindowTitleToAutodyn(ipc, solFile);
                            if (ipc.MonitorNewCAERepEvent != null)
                                ipc.MonitorNewCAERepEvent.Set();
                            break;
                        case "PROJ":
                            switch (message.ToString())
                            {
                                case "LRF"://Load Failed
                                    // Load failure: marks the run failed, ends any progress task,
                                    // releases run waiters and then shows an error about the
                                    // license being in use.
                                    ipc._bRunFailed = true;
                                    if(ipc._progMon != null)
                                        ipc._progMon.EndTask(null);
                                    if (ipc.MonitorRunCompleteEvent != null)
                                        ipc.MonitorRunCompleteEvent.Set();
                                    StandardMessageEvent eve = new StandardMessageEvent(MessageType.Error, "Error", "Autodyn", "The system could not get the license as it is in use.\nPlease update the system when the license is free.", "");
                                    EventManager.FrameworkInstance.PublishAndWait(eve);
                                    break;
                                case "SAVECOMPLETE":
                                    ipc._mreSaveComplete.Set();
                                    break;
                                case "REFRESH":
                                    //reload the entire project
                                    DataContainerReference dcrproj = ipc.GetSolutionDCR();
                                    ipc.bRefreshing = true;
                                    // After the setup has been refreshed, the Location of the
                                    // solution's CAERep reference is read and sent back to the
                                    // child under the tag NREP.
                                    RefreshSetupInvoker.InvokeAndWait(context, dcrproj);
                                    AUTODYNSolutionDataObject solProj = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());
                                    DataReference dataRef = solProj.CAERepReference;
                                    string caeFile = DataModelHelper.GetProperty<String>(context, dataRef, "Location");
                                    ipc.SendMessageToAd("NREP",caeFile);
                                    break;
                                case "RUNCOMPLETE":
                                    string sComplete = Message.Format("100% Complete", new object[0]);
                                    AUTODYNSolutionDataObject solRc = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());
                                    // Results go to the results cell matched to this solution,
                                    // whose container object is looked up in the project.
                                    DataContainerReference dcr = Utilities.GetMatchingResultsCell(context, ipc.GetSolutionDCR());
                                    DataObjectContainer dataObjectContainer = context.Project.GetContainerObject(dcr, "AUTODYN internal string constant") as DataObjectContainer;
                                    //lets mark it as completed
                                    solRc.bIsRunning = false;

                                    if (ipc.MonitorRunCompleteEvent != null)
                                        ipc.MonitorRunCompleteEvent.Set();

                                    // Only runs announced by a RUNNING message finish the progress
                                    // task here; clearing the flag means a repeated RUNCOMPLETE
                                    // does no more than release waiters.
                                    if (ipc.bExternalProgress)
                                    {
                                        ipc.bExternalProgress = false;

                                        bool bError = ipc.HasRunFailed;
                                        if (bError == false)
                                        {
                                            //if run is complete, make sure the _progMon.RemainingWorkUnits == 0
                                            if (ipc._progMon.RemainingWorkUnits > 0.0001)
                                            {
                                                ipc._progMon.UpdateTask(ipc._progMon.RemainingWorkUnits, null);
                                                ipc._progMon.TaskDetails = sComplete;
                                            }
                                        }
                                        if (ipc._progMon.ProgressStatus == (ProgressStatus.Running))
                                            ipc._progMon.EndTask(null);

                                        //register all to make sure everything is updated
                                        if (ipc.HasRunFailed)
                                        {
                                            Addin.SetSolutionState(context, SolutionStateType.eResultsState, State.Error, dataObjectContainer.ContainerReference);
                                        }
                                        else
                                        {
                                            Addin.SetSolutionState(context, SolutionStateType.eResultsState, State.Updated, dataObjectContainer.ContainerReference);
                                        }

                                        // The container's update, outputs and refresh signals are
                                        // raised while its read lock is held.
                                        using (context.ContainerReadLock(dataObjectContainer.ContainerReference))
                                        {
                                            dataObjectContainer.SignalUpdated();
                                            dataObjectContainer.SignalOutputsGenerated();
                                            dataObjectContainer.SignalRefreshed();
                                        }
                                    }
                                    break;
                                case "RETURN":
                                    if (UIManager.IsRunningInteractively)
                                    {
                                        (UIManager.Instance.MainWindow as FrameWindow).Window.BringToFront();
                                    }
                                    break;

                                case "RUNNING":
                                    //needed for writing other autodyn projects to database
                                    AUTODYNSolutionDataObject solRun = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, ipc.GetSolutionDCR());

                                    string ss = Message.Format("Solving AUTODYN", new object[0]);
                                    string sss = Message.Format("AUTODYN Solver", new object[0]);
                                    string ssss = Message.Format("0.00% Complete", new object[0]);

                                    // Marks this run as tracked here so that RUNCOMPLETE will end
                                    // the task, and restarts the PROG baseline at 0.
                                    ipc.bExternalProgress = true;
                                    solRun.bIsRunning = true;
                                    ipc.dLastDip = 0.0;

                                    // The monitor is created once and reused for later runs;
                                    // BeginTask gives it 100 work units, so completed units read
                                    // directly as the percentage shown in the details text.
                                    if (ipc._progMon == null)
                                    {
                                        ipc._progMon = new Melmedex.Core.ProgressMonitoring.ProgressMonitor(true);
                                    }
                                    ipc._progMon.CanInterrupt = false;
                                    ipc._progMon.BeginTask(sss, 100.0, null);//makes progress dialog open
                                    ipc._progMon.TaskStatus = ss; //writes "Solving AUTODYN"
                                    ipc._progMon.TaskDetails = ssss; //Text displayed at bottom left of progress dialog
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "LIC":
                            // Records the context and the solution container on Addin, then
                            // publishes RequestAcleReleaseEvent and waits for it to be handled
                            // before releasing the new-rep waiters.
                            Addin.SetAcleContext(context);
                            Addin.SetAcleCaller(ipc.GetSolutionDCR());
                            RequestAcleReleaseEvent eve2 =
                                new RequestAcleReleaseEvent("Melmedex.AUTODYN");
                            EventManager.FrameworkInstance.PublishAndWait(eve2);
                            if (ipc.MonitorNewCAERepEvent != null)
                                ipc.MonitorNewCAERepEvent.Set();
                            break;
                        case "ACLE":
                            // A value of 1 resumes and any other integer pauses; a non-numeric
                            // value throws and is swallowed by the loop.
                            Int32 iACLE = Convert.ToInt32(message);
                            if (iACLE == 1)
                                Addin.ResumeAcle();
                            else
                            {
                                Addin.PauseAcle();
                            }
                            break;
                        case "SAVE":
                            // Only PROJECT saves, through the UI operation when interactive and
                            // otherwise through the save command, and focus then goes back to the
                            // child's window.
                            if (message == "PROJECT")
                            {
                                if (UIManager.IsRunningInteractively)
                                    UIManager.Instance.InvokeOperation(typeof(SaveProjectOperation));
                                else
                                    SaveCommand.InvokeAndWait(context, null, true);
                                Application.ActivateWindow(ipc._AUTODYNProcess);
                            }
                            break;
                        case "LOAD":
                            // Only COMPLETE is acted on; any other LOAD message is ignored.
                            switch (message)
                            {
                                case "COMPLETE":
                                    ipc._mreLoadComplete.Set();
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // If the message names an existing file, it is read as an XML report and
                        // each /CAERep/Message element adds one line; otherwise the message itself
                        // becomes the single error line. Either way the run is marked failed,
                        // waiters are released, the solution state is set to Error and one
                        // combined error is shown.
                        case "CANO":
                            List<string> lstErrorMessages = new List<string>();
                            List<CAERepMessageType> lstMessageTypes = new List<CAERepMessageType>();

                            if(File.Exists(message))
                            {
                                XmlReaderSettings readerSettings = new XmlReaderSettings();
                                // DTDs are ignored and no resolver is set, so loading the report
                                // fetches no external entities or documents.
                                readerSettings.DtdProcessing = DtdProcessing.Ignore;
                                readerSettings.XmlResolver = null;
                                XPathDocument xpCAERep;
                                using (XmlReader reader = XmlReader.Create(message, readerSettings))
                                {
                                    xpCAERep = new XPathDocument(reader);
                                }
                                XPathNavigator navCAERep = xpCAERep.CreateNavigator();

                                XPathNodeIterator MessagesIterator = navCAERep.Select("/CAERep/Message");
                                while (MessagesIterator.MoveNext())
                                {
                                    string strFillStrings = string.Empty;
                                    string strText = string.Empty;
                                    string strLocZFile = string.Empty;
                                    string strType = string.Empty;
                                    CAERepMessageType messageType = CAERepMessageType.eOther;

                                    // The clone gives a navigator on this element that does not
                                    // move with the iterator.
                                    XPathNavigator nav = MessagesIterator.Current.Clone();

                                    // Message elements without children are skipped and add no
                                    // line.
                                    if (nav.HasChildren)
                                    {
                                        XPathNodeIterator messageAttributeIterator =
                                            nav.SelectChildren("FillStrings", string.Empty);

                                        // For each of FillStrings, LocalizationFile, Text and Type
                                        // only the first matching child is used, and a missing
                                        // child leaves the empty default.
                                        if (messageAttributeIterator.Count > 0)
                                        {
                                            messageAttributeIterator.MoveNext();

                                            strFillStrings = messageAttributeIterator.Current.Value;
                                        }

                                        messageAttributeIterator = nav.SelectChildren("LocalizationFile", string.Empty);
                                        if (messageAttributeIterator.Count > 0)
                                        {
                                            messageAttributeIterator.MoveNext();

                                            strLocZFile = messageAttributeIterator.Current.Value;
                                        }

                                        messageAttributeIterator = nav.SelectChildren("Text", string.Empty);
                                        if (messageAttributeIterator.Count > 0)
                                        {
                                            messageAttributeIterator.MoveNext();

                                            strText = messageAttributeIterator.Current.Value;
                                        }

                                        messageAttributeIterator = nav.SelectChildren("Type", string.Empty);
                                        if (messageAttributeIterator.Count > 0)
                                        {
                                            messageAttributeIterator.MoveNext();

                                            strType = messageAttributeIterator.Current.Value;
                                            // Type is compared in lower case, so Error and WARNING
                                            // both match; anything else, or no Type at all, gives
                                            // eOther.
                                            if (strType.ToLower(CultureInfo.InvariantCulture).Equals("error"))
                                            {
                                                messageType = CAERepMessageType.eError;
                                            }
                                            else if (strType.ToLower(CultureInfo.InvariantCulture).Equals("warning"))
                                            {
                                                messageType = CAERepMessageType.eWarning;
                                            }
                                            else
                                            {
                                                messageType = CAERepMessageType.eOther;
                                            }
                                        }

                                        // Without a localization file, Text is used as given, with
                                        // any fill-ins applied.
                                        if (string.IsNullOrEmpty(strLocZFile))
                                        {
                                            if (string.IsNullOrEmpty(strFillStrings))
                                            {
                                                lstErrorMessages.Add(strText);
                                                lstMessageTypes.Add(messageType);
                                            }
                                            else
                                            {
                                                // Fill strings are comma-separated and replace {0},
                                                // {1} and so on in order, so Text Node {0} of {1}
                                                // with 5,9 becomes Node 5 of 9; a fill value cannot
                                                // itself hold a comma, and placeholders with no
                                                // value stay in the text.
                                                string[] strFillList = strFillStrings.Split(new char[] { ',' });

                                                for (int i = 0, count = strFillList.Length; i < count; i++)
                                                {
                                                    string strFindString = '{' + i.ToString() + '}';
                                                    string strReplaceString = null;

                                                    strReplaceString = strText.Replace(strFindString, strFillList[i]);

                                                    strText = strReplaceString;
                                                }
                                                lstErrorMessages.Add(strText);
                                                lstMessageTypes.Add(messageType);
                                            }
                                        }
                                        else
                                        {
                                            // With a localization file, a Text starting with ID_
                                            // is used as a key into that resource and the
                                            // looked-up string gets the same fill-ins; any other
                                            // Text is used directly.
                                            StringLookup messageLookup =
                                                new StringLookup();

                                            messageLookup.SetResource(strLocZFile);

                                            if (strText.StartsWith("ID_"))
                                            {
                                                string strIDText = messageLookup.GetString(strText);

                                                if (string.IsNullOrEmpty(strFillStrings))
                                                {
                                                    lstErrorMessages.Add(strIDText);
                                                    lstMessageTypes.Add(messageType);
                                                }
                                                else
                                                {
                                                    string[] strFillList = strFillStrings.Split(new char[] { ',' });

                                                    for (int i = 0, count = strFillList.Length; i < count; i++)
                                                    {
                                                        string strFindString = '{' + i.ToString() + '}';
                                                        string strMsg2 = strIDText.Replace(strFindString, strFillList[i]);

                                                        strIDText = strMsg2;
                                                    }
                                                    lstErrorMessages.Add(strIDText);
                                                    lstMessageTypes.Add(messageType);
                                                }
                                            }
                                            else
                                            {
                                                if (string.IsNullOrEmpty(strFillStrings))
                                                {
                                                    lstErrorMessages.Add(strText);
                                                    lstMessageTypes.Add(messageType);
                                                }
                                                else
                                                {
                                                    string[] strFillList = strFillStrings.Split(new char[] { ',' });

                                                    for (int i = 0; i < strFillList.Length; i++)
                                                    {
                                                        string strFindString = '{' + i.ToString() + '}';
                                                        string strReplaceString = strText.Replace(strFindString, strFillList[i]);

                                                        strText = strReplaceString;
                                                    }
                                                    lstErrorMessages.Add(strText);
                                                    lstMessageTypes.Add(messageType);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The message is not an existing file path, so its text is shown
                                // as one error line.
                                lstErrorMessages.Add(message);
                                lstMessageTypes.Add(CAERepMessageType.eError);
                            }

                            ipc._bRunFailed = true;
                            if (ipc._mreRunComplete != null)
                                ipc._mreRunComplete.Set();

                            
                            Addin.SetSolutionState(context, SolutionStateType.eSolutionState, State.Error, ipc.GetSolutionDCR());

                            if (ipc.MonitorNewCAERepEvent != null)
                                ipc.MonitorNewCAERepEvent.Set();

                            string sErrorMessage = string.Empty;

                            // Each collected line is appended with a line break; when there are
                            // none, the dialog shows only its fixed first sentence.
                            if(lstErrorMessages.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();

                                foreach(string str in lstErrorMessages)
                                {
                                    sb.AppendLine(str);
                                }

                                sErrorMessage = sb.ToString();
                            }

                            StandardMessageEvent sme = new StandardMessageEvent(MessageType.Error,"Data Transfer Error", "AUTODYN", "The transfer of data to AUTODYN failed." + Environment.NewLine + sErrorMessage, null);

                            EventManager.FrameworkInstance.PublishAndWait(sme);

                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Only UserReadableFailureException escapes, ending the thread without setting
                    // MonitorThreadExitedEvent; any other exception from reading or handling a
                    // message is dropped and the loop continues.
                    if (ex is UserReadableFailureException)
                        throw;
                }
            } //while(not_closing)

            // Reached on a stop signal or after the exit branch's break, and releases the wait in
            // StopIpc.
            ipc.MonitorThreadExitedEvent.Set();
        }

        static void _progMon_ProgressCancelled(IProgressMonitor progressMonitor)
        {
        }

        /// <summary>
        /// Cached port text, including its leading colon, such as :60002; it is static, so it is
        /// shared by every instance and returned by GetIPCPort(false).
        /// </summary>
        public static string portNo = null;

        //Get the IPC port to be used for current IPC operation
        //Sets and writes to port file next port to be used for operation
        public static string GetIPCPort(bool increment)
        {
            //If port is aleady there then no need to generate new port
            //This could be the case where AUTODYN had initiated AD to generate new CAE file path
            if (portNo != null && !increment)
                return portNo;
            else
                return SetIPCPort();
        }

        /// <summary>
        /// Reserves the next port through a two-line file: the first line is an open count, the
        /// second is a colon and the port. With 2 and :60001 it writes 3 and :60002 and returns
        /// :60002; with no file it writes 1 and :60000 and returns :60000. Every call also records
        /// a pending removal with Utilities.AddRemoveRequest.
        /// </summary>
        public static string SetIPCPort()
        {
            int portNoStart = 60000;
            int nOpenAD = 0;

            string strPort;

            string sPortFile = Utilities.GetADPortFilePath();
            if (File.Exists(sPortFile))
            {
                using (StreamReader sr = new StreamReader(sPortFile))
                {
                    string strData;
                    strData = sr.ReadLine();
                    nOpenAD = Convert.ToInt32(strData);
                    nOpenAD++;

                    strData = sr.ReadLine();
                    // Everything after the first colon is the port; a line with no colon gives an
                    // IndexOf of -1, so nPos becomes 0 and the whole line is parsed.
                    int nPos = strData.IndexOf(':');
                    nPos++;
                    string strPrevPort = strData.Substring(nPos, strData.Length - nPos);
                    portNoStart = Convert.ToInt32(strPrevPort);
                    portNoStart++;
                    sr.Close();
                }
                using (StreamWriter sw = new StreamWriter(sPortFile, false))
                {
                    strPort = nOpenAD.ToString();
                    sw.WriteLine(strPort);//New number of AUTODYN
                    strPort = ":" + portNoStart.ToString();
                    sw.Write(strPort);//New port number
                    sw.Close();
                }
            }
            else
            {
                nOpenAD++;
                using (StreamWriter sw = new StreamWriter(sPortFile, false))
                {
                    strPort = nOpenAD.ToString();
                    sw.WriteLine(strPort);//New number of AUTODYN
                    strPort = ":" + portNoStart.ToString();
                    sw.WriteLine(strPort);//New port number
                    sw.Close();
                }
            }
            Utilities.AddRemoveRequest();
            portNo = strPort;
            return strPort;
        }

        //Remove port file
        static void RemovePortFile()
        {
            // Undoes one reservation by lowering the count while keeping the last port, so 3 and
            // :60002 becomes 2 and :60002; at zero or below the file is deleted. Keeping the port
            // lets the next SetIPCPort still move past it.
            int nOpenAD, portNoStart;
            string strPort;
            string sPortFile = Utilities.GetADPortFilePath();
            if (File.Exists(sPortFile))
            {
                using (StreamReader sr = new StreamReader(sPortFile))
                {
                    string strData;
                    strData = sr.ReadLine();
                    nOpenAD = Convert.ToInt32(strData) - 1;

                    strData = sr.ReadLine();
                    int nPos = strData.IndexOf(':');
                    nPos++;
                    string strPrevPort = strData.Substring(nPos, strData.Length - nPos);
                    portNoStart = Convert.ToInt32(strPrevPort);
                    sr.Close();

                    if (nOpenAD <= 0)
                        File.Delete(sPortFile);
                    else
                    {
                        try
                        {
                            using (StreamWriter sw = new StreamWriter(sPortFile, false))
                            {
                                sw.WriteLine(nOpenAD.ToString());//New number of AUTODYN
                                sw.WriteLine(":" + portNoStart.ToString());//New port number
                                sw.Close();
                            }
                        }
                        catch (Exception ex) { ;}
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the port file when its count is one or less, and leaves a higher count untouched
        /// instead of rewriting it as RemovePortFile does.
        /// </summary>
        private static void TryDeleteUnusedPortFile()
        {
            int nOpenAD = 0;
            string sPortFile = Utilities.GetADPortFilePath();
            if (File.Exists(sPortFile))
            {
                List<string> strListData = new List<string>(File.ReadAllLines(sPortFile));
                nOpenAD = Convert.ToInt32(strListData[0]);
                if (nOpenAD <= 1)
                {
                    File.Delete(sPortFile);
                }
            }
        }

        /// <summary>
        /// A live process alone counts as open, and an exited process returns false before the
        /// connection is checked; with no process object, the result depends on IsOpen reporting 1
        /// for the connection.
        /// </summary>
        public bool IsIPCOpen()
        {

            sbyte bOpen;
            bool bFlag = false;

            //First, we check for an existing AUTODYNProcess
            if (_AUTODYNProcess != null)
            {
                if (_AUTODYNProcess.HasExited)
                    return false;
                bFlag = true;
            }

            //if there is an IPC, we can check whether it is open
            if (_ipcinter != null)
            {
                _ipcinter.IsOpen(out bOpen);
                if (bOpen == 0x01)
                    bFlag = true;
            }

            //otherwise we can not know for sure
            return bFlag;
        }

        /// <summary>
        /// Full teardown before reuse: stops with a wait, drops the events so the next StartIPC
        /// makes new ones, aborts a thread that is still alive, kills a live process and clears the
        /// connection and link state. Calling it again before another StartIPC throws in StopIPC,
        /// because the events are then null.
        /// </summary>
        public void Reset()
        {
            //close IPC and wait for monitoring thread to exit
            StopIPC();

            //reset the one-shot events to non-signalled states
            _mreMonitorAUTODYN = null;
            _mreMonitorThreadExited = null;

            //kill possibly hanging thread
            if ((_monitorThread != null) && (_monitorThread.IsAlive))
                _monitorThread.Abort();
            _monitorThread = null;

            //kill possibly running process
            if ((_AUTODYNProcess != null) && (!_AUTODYNProcess.HasExited))
                _AUTODYNProcess.Kill();
            _AUTODYNProcess = null;

            _ipcinter = null;

            bADStartLinked = false;
            _directoryMonitor = null;
        }

        /// <summary>
        /// Sends only when a process object exists and the connection reports open, and otherwise
        /// drops the message; exceptions from the send are not caught here, unlike in
        /// SendMessageToAd.
        /// </summary>
        public void SendString(string tag, string message)
        {
            if ((_AUTODYNProcess != null) && (_ipcinter != null))
            {
                sbyte bOpen;
                _ipcinter.IsOpen(out bOpen);
                if (bOpen == 0x01)
                    _ipcinter.SendString(tag, message);
            }
        }

        /// <summary>
        /// Every message handler finds the solution object through this reference, so it must be
        /// set before the monitor thread receives messages.
        /// </summary>
        public void SetSolutionDCR(DataContainerReference dcr)
        {
            _dcrSolution = dcr;
        }

        public void SetMaterialDCR(DataContainerReference dcr)
        {
            _dcrMaterial = dcr;
        }

        public void SetResultsDCR(DataContainerReference dcr)
        {
            _dcrResults = dcr;
        }

        public DataContainerReference GetMaterialDCR()
        {
            return _dcrMaterial;
        }

        public DataContainerReference GetSolutionDCR()
        {
            return _dcrSolution;
        }

        public DataContainerReference GetResultsDCR()
        {
            return _dcrResults;
        }

        public bool IsLinkActive()
        {
            return bADStartLinked;
        }

        public void SetCWD(string path)
        {
            _cwd = path;
        }

        public string GetCWD()
        {
            return _cwd;
        }

        /// <summary>
        /// Arguments look like -w -i:60002. GetIPCPort(true) is evaluated before the launch starts,
        /// so the port file has already been bumped even if the launch then returns early.
        /// </summary>
        public void StartUserAUTODYN(string strExecutable, string dir)
        {
            StartAUTODYNProcess(strExecutable, "-w -i" + GetIPCPort(true), dir);
        }

        //-------------------------------------------------------------------------------
        // AUTODYN3D V16
        //-------------------------------------------------------------------------------
        public void StartUserAUTODYN(string strExecutable, string dir, string filePath)
        {
            // A null or empty path falls back to the launch without a file.
            if (string.IsNullOrEmpty(filePath))
            {
                StartUserAUTODYN(strExecutable, dir);
            }
            else
            {
                StartUserAUTODYNWithFile(strExecutable, filePath, dir);
            }
        }

        public void StartAUTODYN(bool bUseDoublePrecision, string dir)
        {
            StartAUTODYNProcess(bUseDoublePrecision, "-w -i" + GetIPCPort(true), dir);
        }

        public void StartAUTODYN(bool bUseDoublePrecision, string dir, string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                StartAUTODYN(bUseDoublePrecision, dir);
            }
            else
            {
                StartAUTODYNWithFile(filePath, dir, bUseDoublePrecision);
            }
        }
        //-------------------------------------------------------------------------------

        public void StartUserAUTODYNWithFile(string strExecutable, string FileName, string dir)
        {
            StartAUTODYNProcess(strExecutable, "-w -i" + GetIPCPort(true), dir);
        }

        public void StartAUTODYNWithFile(string FileName, string dir, bool bUseDoublePrecision)
        {
            // With port :60002 and file model.ad the arguments read -i:60002 -w -f "model.ad", and
            // the quotes keep a path containing spaces as one argument.
            string arguments = "-i" + GetIPCPort(true) + " -w -f \"" + FileName + "\"";
            StartAUTODYNProcess(bUseDoublePrecision, arguments, dir);
        }

        public void SendFileToOpen(string file)
        {
            // Asks the running child to open a file under the tag OPF; failures are swallowed by
            // SendMessageToAd.
            string tag = "OPF";
            string msg = file;
            SendMessageToAd(tag, msg);
        }

        #endregion

        #region Private Member Functions

        /// <summary>
        /// Only records the exit, and the monitor loop does the cleanup on its own thread; the
        /// event fires only because EnableRaisingEvents is set at launch.
        /// </summary>
        void _AUTODYNProcess_Exited(object sender, System.EventArgs e)
        {
            bDoExit = true;
            iDoExitId = ((Process)sender).Id;
        }

        private void StartAUTODYNProcess(bool useDoublePrecision, string arguments, string dir)
        {
            // Picks the executable path through Addin by the precision flag, then hands over to
            // the path-based launcher.
            string strExecutableFilePath = Addin.GetADExeFilePath(useDoublePrecision);

            //break call for refactoring purposes
            StartAUTODYNProcess(strExecutableFilePath, arguments, dir);

        }

        private void StartAUTODYNProcess(string adExeFilePath, string arguments, string dir)
        {
            // When a process or connection is already live nothing is started, and the reservation
            // that the caller made with GetIPCPort(true) is released so the count in the port file
            // stays correct.
            if (IsIPCOpen())
            {
                Console.WriteLine("Attempt to StartUserAUTODYNWithFile while AUTODYN is already running.");
                if (Utilities.GetRemoveRequestCount() > 0)
                {
                    RemovePortFile();
                    Utilities.DelRemoveRequest();
                }
                return; //no need to exit
            }

            // The ini file is brought up to date before the child starts, so the child is launched
            // with the current preference in place.
            SetBetaIniOption();

            // A debug working-directory variable overrides the default; if it expands to an empty
            // string, the executable's own folder is used.
            String strWorkingDir
                = ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand("$(AUTODYN_DEBUG_WORKING_DIRECTORY)");

            if (strWorkingDir == "")
            {
                strWorkingDir = Path.GetDirectoryName(adExeFilePath);
            }

            ProcessStartInfo processStartInfo
                = new ProcessStartInfo(adExeFilePath, arguments);

            try
            {
                processStartInfo.WorkingDirectory = strWorkingDir;

                // Only the PATH entry is rewritten, and only when the system-directory variable
                // expands to intel in any letter case; two folders under the application-data path
                // are appended, and the loop breaks right after the change so the enumerator is
                // not moved over a changed collection.
                IEnumerator myEnumerator = processStartInfo.EnvironmentVariables.GetEnumerator();
                while (myEnumerator.MoveNext())
                {
                    if (((DictionaryEntry)myEnumerator.Current).Key.ToString().ToLower() == "path")
                    {
                        String sysdir
                            = ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand("$(MELMEDEX_SYSDIR)");

                        if (sysdir.ToLower() != "intel")
                            break;

                        String path
                            = ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand("$(PATH)");

                        String env
                            = ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand("$(" + ApplicationConfiguration.DefaultConfiguration.MelmedexApplicationDataDirectoryPath + ")");

                        path = path + ";";

                        path = path + env;
                        path = path + "/Framework/bin/win32";

                        path = path + ";" + env + "/AISOL/Bin/intel";

                        processStartInfo.EnvironmentVariables.Remove("PATH");
                        processStartInfo.EnvironmentVariables.Add("PATH", path);

                        break;
                    }
                }
                processStartInfo.UseShellExecute = false; //We will manually wait for process to launch
                _AUTODYNProcess = new Process();
                _AUTODYNProcess.StartInfo = processStartInfo;
                // Required for Exited to be raised; the handler sets the flags that the monitor
                // loop polls.
                _AUTODYNProcess.EnableRaisingEvents = true;
                _AUTODYNProcess.Exited += _AUTODYNProcess_Exited;
                _AUTODYNProcess.Start();

                Singleton<ProcessMonitor>.Instance.RegisterExternalProcess(_AUTODYNProcess);

                // The directory monitor gets its own callback context and watches the launch
                // directory; StartIPC then blocks until the child connects or its timeout passes.
                IFullContext context = Melmedex.Core.Commands.CurrentContext.AsWriteContext.CreateCallbackContext();
                _directoryMonitor = new DirectoryMonitor(context);
                _directoryMonitor.MonitorDirectory(dir);
                StartIPC(Melmedex.Core.Commands.CurrentContext.AsWriteContext);
            }
            catch (Win32Exception w32ex)
            {
                // Start failures from the OS are rethrown as a plain Exception that carries the
                // executable path.
                throw new Exception("Win32Exception: " + w32ex.Message + "\nCommand Line: " + adExeFilePath);
            }
        }
        #endregion

        /// <summary>
        /// Copies the default autodyn.bk from the install folder into the app-data folder when the
        /// ini is missing, then sets the line after enable_beta_options to 1 or 0 from the
        /// ShowBetaOptions preference. Write failures are swallowed.
        /// </summary>
        private void SetBetaIniOption()
        {
            bool showBeta = false;
            string sBeta_Ini 
                = Path.Combine(Addin.AUTODYNAppDataDirectory, 
                "autodyn.ini");
            if (!File.Exists(sBeta_Ini))
            {
                if (!Directory.Exists(Addin.AUTODYNAppDataDirectory))
                {
                    Directory.CreateDirectory(Addin.AUTODYNAppDataDirectory);
                }
                string sBeta_InI_Default = 
                    Path.Combine(Addin.AUTODYNInstallDirectory, 
                    "autodyn.bk");
                File.Copy(sBeta_InI_Default,sBeta_Ini, true);
            }
            showBeta = 
                (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery
                .InvokeAndWait(CurrentContext.AsQueryContext, "ShowBetaOptions");


            List<string> strListData = new List<string>(File.ReadAllLines(sBeta_Ini));
            // Contains needs an exact, case-sensitive match, while FindBetaOptionsEntry compares
            // in lower case; the value lives on the line after the key.
            if (strListData.Contains("enable_beta_options"))
            {
                int iPos = strListData.FindIndex(FindBetaOptionsEntry);
                iPos++;
                if (showBeta)
                    strListData[iPos] = "1";
                else
                    strListData[iPos] = "0";
            }
            else
            {
                // When the key is absent, the key and its value are inserted ahead of the last two
                // lines, so the file needs at least two lines or the index is negative and
                // InsertRange throws.
                int endPos = strListData.Count;
                List<string> newStrings = new List<string>();
                newStrings.Add("enable_beta_options");
                if (showBeta)
                    newStrings.Add("1");
                else
                    newStrings.Add("0");
                strListData.InsertRange(endPos - 2, newStrings);
            }
            try
            {
                // FileMode.Create truncates the file, so the whole list is written back in order.
                System.IO.FileStream remfile = File.Open(sBeta_Ini, System.IO.FileMode.Create);
                System.IO.TextWriter writer = new System.IO.StreamWriter(remfile);
                foreach (string sLine in strListData)
                {
                    writer.WriteLine(sLine);
                }
                writer.Close();
            }
            catch (Exception ex) { ;}
        }
        /// <summary>
        /// Predicate for FindIndex that matches the key in any letter case.
        /// </summary>
        static bool FindBetaOptionsEntry(String str)
        {
            if(str.ToLower().Equals("enable_beta_options"))
                return true;
            return false;
        }

    }// class AUTODYNIPC
}
