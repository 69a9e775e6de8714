/*
 * Drives an external CFX-Solver Manager application over the CUE protocol by sending it "PTSK"
 * commands whose text is a task name, a comma, then data, and CCL blocks. Incoming "PTSK" messages
 * from the application are split the same way in ProcessMsg and turned into requests on the
 * CFXSolutionSource held in AcquiredData; anything else goes to the base proxy. Most public entry
 * points call Start when the proxy is not Running, because commands can arrive asynchronously
 * before the application is up. Cleanup handlers registered from elsewhere are kept in a locked
 * list and run once when the data is released.
 */
namespace Melmedex.CFX.CFXCore.App
{
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Preference.Queries;
    using Melmedex.CFX.CFXCore.Data;
    using Melmedex.CFX.CFXCore.Utils;
    using Melmedex.CFX.Foundation.App;
    using Melmedex.CFX.Foundation.CUEProtocol;
    using Melmedex.CFX.Foundation.Data;
    using Melmedex.CFX.Foundation.Utils;
    using Melmedex.ParameterManager.Data;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;
    using System.IO;
    using Melviren.CCL;
    using Melmedex.CFX.Foundation.Commands;

    internal class CFXSolverManagerProxy : CUEApplicationProxy
    {
        /// <summary>
        /// Guarded by locking the list itself, because handlers can be added and run from different
        /// threads. ReleaseData empties it after running the handlers.
        /// </summary>
        private List<SolutionCleanupHandler> _cleanupHandlerList = new List<SolutionCleanupHandler>();

        /// <summary>
        /// Private, so instances are only made through the nested CFXSolverManagerConstructor.
        /// </summary>
        private CFXSolverManagerProxy() { }

        private void Start()
        {
            // SetEditorTitle below sends nothing while Running is false, so it only reaches the
            // application if this call has left the proxy running.
            base.Start(true);

            ((CFXSolutionSource)this.AcquiredData).RefreshFileDialogParameters();

            SetEditorTitle(((CUESourceDataObject)AcquiredData).EditorTitle);
        }

        public override void LoadApplication()
        {
            if (!Running)
            {
                Start();
            }
        }

        /// <summary>
        /// Go through this method to ensure we always start.
        /// Most commands can come in asynchronously, so this will ensure
        /// the Solver Manager always starts.
        /// </summary>
        public void DefineRun(IFullContext context, DataReference defFile)
        {
            if (!this.Running)
            {
                this.Start();
            }

            string defFilename = null;
            using (context.ContainerReadLock(defFile.Container))
            {
                // The definition file's path comes from its "Location" property, read under the
                // container's read lock.
                defFilename = (string)context.Project.GetProperty(defFile, "Location");
            }

            // The initialization option is synchronised first, so the application already has it
            // when the run is defined from the file.
            HandleErrorCondition(this.RefreshInitializationOption(((CFXSolutionSource)AcquiredData).InitializationOption), Message.Format("Error synchronizing Initialization Option"));
            HandleErrorCondition(this.SendCmd("PTSK", "Define Solver Run," + defFilename), Message.Format("Error setting up solver run."));

            string executionCCL = ((CFXSolutionSource)AcquiredData).GetExecutionControlCCL();
            if (!string.IsNullOrEmpty(executionCCL))
            {
                // A leading "&replace " is stripped before parsing, e.g. "&replace SIMULATION
                // CONTROL:..." becomes "SIMULATION CONTROL:...".
                string REPLACE_CCL = "&replace ";
                if (executionCCL.StartsWith(REPLACE_CCL))
                {
                    executionCCL = executionCCL.Substring(REPLACE_CCL.Length);
                }

                CCLAPI cclApi = new CCLAPI();
                try
                {
                    cclApi.LoadCCLData(executionCCL);
                    // The solver input file entry is removed so the execution control sent does
                    // not name an input file. If LoadCCLData throws, this deletion is skipped as
                    // well.
                    cclApi.DeleteParam("/SIMULATION CONTROL/EXECUTION CONTROL/RUN DEFINITION/Solver Input File");
                }
                catch (Melviren.CCL.CCLAPIException)
                {
                    // param won't be there, it's OK, we just want to make sure
                    // it's not there when we send it to SolverManager.
                }
                try
                {
                    // Regenerates the text from the parsed tree, which no longer holds the deleted
                    // parameter. On failure executionCCL keeps the stripped text.
                    executionCCL = cclApi.GetObjectCCL("/SIMULATION CONTROL", 0);
                }
                catch (Melviren.CCL.CCLAPIException)
                {
                    // keep the CCL as loaded.
                }


                HandleErrorCondition(SendCCL(executionCCL), Message.Format("Error sending execution control to SolverManager"));
            }

            // Sent on every call, even when there is no execution control CCL to send.
            SendWBNotificationCCL(context);
        }

        /// <summary>
        /// Wait for directory
        /// </summary>
        /// <param name="threadArg"></param>
        public void MonitorRunWaitForDirectory(Object threadArg)
        {
            // The thread argument must be the directory path as a string; any other type throws
            // InvalidCastException, which the catch below reports.
            string file = (string)threadArg;
            // Starts empty, so only a caught exception with a non-empty message leads to the error
            // dialog.
            string error = "";
            try
            {
                if (!Running)
                {
                    Start();
                }

                // This proxy's Context is made current for the duration of the polling loop.
                CurrentContext.Push(Context);
                try
                {
                    bool dirExists = false;
                    do
                    {
                        // Sleeps before the first check, so even an existing directory is seen
                        // only after 100 ms. The loop also ends when the proxy stops running,
                        // AcquiredData becomes null or the solution source stops running.
                        System.Threading.Thread.Sleep(100);
                        dirExists = System.IO.Directory.Exists(file);
                    }
                    while (Running && !dirExists && AcquiredData != null && ((CFXSolutionSource)AcquiredData).IsRunning());
                }
                finally
                {
                    // The Pop runs even if an exception escapes the loop, so the pushed context
                    // never stays on the stack.
                    CurrentContext.Pop();
                }

                // Sends "Load file" whenever the proxy is still running, including when the loop
                // ended because the solve stopped before the directory appeared.
                if (Running)
                {
                    HandleErrorCondition(this.SendCmd("PTSK", "Load file," + file),
                                         Message.Format("An error occurred while monitoring a solver run."));
                }
            }
            catch (CommandFailedException cfe)
            {
                error = cfe.Message;
            }
            catch (ApplicationException ae)
            {
                error = ae.Message;
            }
            catch (ApplicationBusyException abe)
            {
                error = abe.Message;
            }
            catch (FrameworkBusyException fbe)
            {
                error = fbe.Message;
            }
            catch (InvalidOperationException)
            {
                //Occurs if Application is closed and the event handler is called and Context is null for CUEProtocol.
                //this.running is hard set to false when Application closes
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            //If there was an error from any of the above catch statements
            if (error.Length > 0)
            {
                // Every caught error except InvalidOperationException is reported the same way,
                // with the exception message as the detail.
                ErrorMessage.showMessage(Context, MessageType.Error, "MonitorRunWaitForDirectory", Message.Format("An error occurred while {0} was trying to monitor a solver run.", Name), error);
            }
        }

        public void MonitorFinishedRun(IFullContext context, DataReference ResultsFile)
        {
            if (!this.Running)
            {
                this.Start();
            }

            // A null results file gives an informational message only; nothing is sent to the
            // application.
            if (ResultsFile == null)
            {
                ErrorHelper.PublishInfoMessage(Message.Format("No solver output was produced for this solve."));
                return;
            }

            string outFileName;
            using (context.ContainerReadLock(ResultsFile.Container))
            {
                outFileName = (string)context.Project.GetProperty(ResultsFile, "Location");
            }
            // The results file's "Location" is loaded with the same "Load file" task used for
            // monitoring a running solve.
            HandleErrorCondition(this.SendCmd("PTSK", "Load file," + outFileName), Message.Format("An error occurred while monitoring a solver run."));
        }

        public override ApplicationProxy.CommandResult SendFileMap(string map)
        {
            // File maps are not forwarded to this application; the call always reports success.
            return ApplicationProxy.CommandResult.CommandSuccess;
        }

        /// <summary>
        /// Handle process messages for Application.
        /// </summary>
        /// <param name="msg">Protocol message that was received.</param>
        protected override bool ProcessMsg(CUEProtocol.Message msg)
        {
            if (msg.Code == "PTSK")
            {
                // Splits at the first comma only: "EditRunInProgress,true,C:\run.def" gives code1
                // "EditRunInProgress" and message1 "true,C:\run.def". Data without a comma makes
                // IndexOf return -1 and Substring throw.
                string code1 = msg.Data.Substring(0, msg.Data.IndexOf(","));
                string message1 = msg.Data.Substring(code1.Length + 1);

                if (code1 == "SolveDefFile")
                {
                    this.DebugComms("{0}: Solve Def File received for: {1}", Name, message1);

                    ((CFXSolutionSource)AcquiredData).RequestSolve(JournalContext);

                    return true;
                }
                else if (code1 == "SaveExecutionControl")
                {
                    this.DebugComms("{0}: Save Execution Control request received.", Name);
                    // The remainder of the message is passed on unchanged together with the
                    // solution container's reference.
                    SetExecutionControlInvoker.InvokeAndWait(
                        JournalContext,
                        ((CFXSolutionSource)AcquiredData).Container.ContainerReference,
                        message1);
                    return true;
                }
                else if (code1 == "SetInitializationOption")
                {
                    this.DebugComms("{0}: SetInitializationOption to {1} received.", Name, message1);

                    CFXSolutionSource.InitializationOptionEnum opt;
                    // Uses the same names RefreshInitializationOption sends, so the option
                    // round-trips. Any unrecognised name becomes InitialConditions.
                    switch (message1)
                    {
                        case "Automatic":
                            opt = CFXSolutionSource.InitializationOptionEnum.Automatic;
                            break;
                        case "CachedSolutionData":
                            opt = CFXSolutionSource.InitializationOptionEnum.CachedSolutionData;
                            break;
                        case "CurrentSolutionData":
                            opt = CFXSolutionSource.InitializationOptionEnum.CurrentSolutionData;
                            break;
                        default:
                            opt = CFXSolutionSource.InitializationOptionEnum.InitialConditions;
                            break;

                    }
                    ((CFXSolutionSource)AcquiredData).SetInitializationOption(Context, opt);

                    return true;
                }
                else if (code1 == "DefineRun")
                {
                    this.DebugComms("{0}: Define Run request received.", Name);

                    ((CFXSolutionSource)AcquiredData).RequestDefineRun(this.Context);

                    return true;
                }
                else if (code1 == "EditDefFile")
                {
                    this.DebugComms("{0}: Edit Def File request received.", Name);

                    ((CFXSolutionSource)AcquiredData).RequestEditDefFile(this.Context, message1);

                    return true;
                }
                else if (code1 == "EditRunInProgress")
                {
                    this.DebugComms("{0}: Edit Run in Progress request received.", Name);

                    // The part before the next comma must parse with bool.Parse ("true" or
                    // "false", case-insensitive) or an exception is thrown. The rest, commas
                    // included, is the definition file name.
                    string strUnderEditing = message1.Substring(0, message1.IndexOf(","));
                    string strDefFilename = message1.Substring(strUnderEditing.Length + 1);
                    ((CFXSolutionSource)AcquiredData).RequestEditRunInProgress(this.Context, bool.Parse(strUnderEditing), strDefFilename);

                    return true;
                }
                else if (code1 == "Backup")
                {
                    this.DebugComms("{0}: Edit Run in Progress request received.", Name);

                    ((CFXSolutionSource)AcquiredData).RequestBackup(this.Context, message1);

                    return true;
                }
                else if (code1 == "Interrupt")
                {
                    this.DebugComms("{0}: Interrupt request received.", Name);

                    ((CFXSolutionSource)AcquiredData).RequestInterrupt(this.Context);

                    return true;
                }
            }

            // Non-"PTSK" messages and unrecognised task names are left to the base class.
            return base.ProcessMsg(msg);
        }

        protected override ICUEAppRunInfo GetAppInfo(string workingDirectory)
        {
            // The workingDirectory argument is not used; the run info is built from the
            // "ProjectPermanentFilesFolder" preference instead.
            var permFolder = (string)GetPreferenceValueQuery.InvokeAndWait(this.Context, "ProjectPermanentFilesFolder");
            return new CFXSolverManagerAppInfo(permFolder);
        }

        #region SolverManagerInteraction

        public override string Name
        {
            get { return "CFX-Solver Manager"; }
        }

        // These are the "WORKBENCH NOTIFICATION" lines.  They are not journalled as it 
        // just makes the journal too busy.
        public void SendWBNotificationCCL(IFullContext context)
        {
            // Nothing is built or sent unless the application is running.
            if (!Running) return;

            string initialCondPresent = "false";
            // Initial conditions count as present when the solution source has at least one
            // "CFXSolution" source reference.
            if (((CFXSolutionSource)AcquiredData).GetSourceReferences("CFXSolution", context).Count > 0)
            {
                initialCondPresent = "true";
            }

            string resultsPresent = "false";
            if (((CFXSolutionSource)AcquiredData).ResultsFile != null)
            {
                resultsPresent = "true";
            }

            // With no references and no results this produces "WORKBENCH NOTIFICATION:", then
            // "Schematic Initial Conditions Present = false", "Existing Results Present = false"
            // and "END", each on its own line with the inner lines indented four spaces.
            StringBuilder toSend = new StringBuilder();
            toSend.AppendLine("WORKBENCH NOTIFICATION:");
            toSend.AppendLine("    Schematic Initial Conditions Present = " + initialCondPresent);
            toSend.AppendLine("    Existing Results Present = " + resultsPresent);
            toSend.AppendLine("END");

            this.HandleErrorCondition(SendCCL(toSend.ToString()), Message.Format("Error setting initial conditions data."));
        }

        public CommandResult RefreshInitializationOption(CFXSolutionSource.InitializationOptionEnum option)
        {
            // When the application is not running nothing is sent and success is returned, so
            // callers passing this result to HandleErrorCondition see no error.
            if (!Running) return CommandResult.CommandSuccess;

            string optionString;
            // Default maps InitialConditions and any other value to "InitialConditions", matching
            // the parsing in ProcessMsg.
            switch (option)
            {
                case CFXSolutionSource.InitializationOptionEnum.Automatic:
                    optionString = "Automatic";
                    break;
                case CFXSolutionSource.InitializationOptionEnum.CachedSolutionData:
                    optionString = "CachedSolutionData";
                    break;
                case CFXSolutionSource.InitializationOptionEnum.CurrentSolutionData:
                    optionString = "CurrentSolutionData";
                    break;
                default:
                    optionString = "InitialConditions";
                    break;
            }
            return this.SendCmd("PTSK", "RefreshInitializationOption," + optionString);
        }

        public override void SetEditorTitle(string title)
        {
            if (!Running) return;

            this.DebugComms("{0}: Set editor title: {1}", Name, title);
            // The command's result is not checked, unlike most other sends here.
            this.SendCmd("PTSK", "WTTL," + title);
        }

        internal CommandResult RefreshSolverInputFile(string location)
        {
            // As with RefreshInitializationOption, a stopped application gives success without
            // sending anything.
            if (!Running) return CommandResult.CommandSuccess;

            return this.SendCmd("PTSK", "RefreshSolverInputFile," + location);
        }

        #endregion

        internal void AddCleanupHandler(SolutionCleanupHandler handler)
        {
            lock (_cleanupHandlerList)
            {
                _cleanupHandlerList.Add(handler);
            }
        }

        public override void ReleaseData()
        {
            // The base release runs before the handlers, and the handlers run while the lock is
            // held, so adds from other threads wait until the list has been cleared.
            base.ReleaseData();
            lock (_cleanupHandlerList)
            {
                foreach (var handler in _cleanupHandlerList)
                {
                    handler.Cleanup();
                }
                // Clearing means each registered handler runs at most once; a later ReleaseData
                // call runs only handlers added since.
                _cleanupHandlerList.Clear();
            }
        }

        protected override void SendFileDialogCommand(string command, string data)
        {
            try
            {
                // Command and data are joined with a comma, the same format as the other "PTSK"
                // tasks.
                this.DebugComms("{0}: {1} {2}", Name, command, data);
                HandleErrorCondition(this.SendCmd("PTSK", command + "," + data),
                    Message.Format("An error occurred while sending file dialog task to solver manager."));
            }
            catch (ApplicationBusyException)
            {
                // don't worry - stop throwing  the exception.
            }
        }

        /// <summary>
        /// Hands out new proxy instances through the application constructor interface, the only
        /// way the private constructor is reached.
        /// </summary>
        internal class CFXSolverManagerConstructor : IApplicationConstructor
        {
            IApplicationProxy IApplicationConstructor.GetApplication()
            {
                return new CFXSolverManagerProxy();
            }
        }
    }
}
