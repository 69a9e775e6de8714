using System;
using System.IO;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.AUTODYN.DataModel;
using System.Globalization;
using System.Threading;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ParameterManager;
using Melmedex.Utilities;


namespace Melmedex.AUTODYN.Commands
{
	/// <summary>
	/// Opens the AUTODYN editor for pre-processing, solving and post-processing.
	/// 
	/// If there is an input file associated with the system the editor will load
	/// that file when it opens, otherwise the editor will create a new model.
	/// </summary>
	[DataContainerMethodForJournaling( "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "Edit" )]
	[Command("Edit", Exposure=default(ExposureLevel), DeprecatedAlias="EditSetup", Namespace="Autodyn")]
	public class EditSetup : ICommand
	{
		const string SETBAT_DAT = "setbat.dat";

		[Parameter( DeprecatedAlias="SolutionDataContainer" )]
		public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            AUTODYNSolutionDataObject solnDataObject = null;

            solnDataObject = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, Container);
            

            // Throw exception if solver already running
            if (solnDataObject.bIsRunning)
            {
                throw new ApplicationBusyException();
            }

            // grab the auteditor object instance from the addin class
            AUTODYNIPC autoeditor = Addin.GetIPCForReference(context, solnDataObject.GetDataReference());

            // The IPC object needs the container reference before any message is sent, because the
            // state updates below read it back through GetSolutionDCR.
            autoeditor.SetSolutionDCR(Container);   // Set the ipc DCR so that it knows where it is 

            string systemName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            string fullSystemDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemName, "ATD");

            // Runs before any editor start so the working directory is already recorded when the
            // editor reads its startup files.
            HasSetbat(fullSystemDirectory);


            // This is an interactive edit, so the solution is marked as not coming from a batch
            // run.
            solnDataObject.bWasBatchRunner = false;

            if (!String.IsNullOrEmpty(solnDataObject.FileName))
            {
                String strFullPath = Path.GetFullPath(solnDataObject.FileName);
                
                // Split on backslash so the path can be matched segment by segment against each
                // current project file below.
                String[] tempArray = strFullPath.Split('\\');

                String testProjectWorkingDir = context.Project.FileManager.DesignPointWorkDirectoryName;
                // Fix expected behaviour for File > Open Recent command
                if (!String.IsNullOrEmpty(strFullPath))
                {
                    // Current files belong to the file manager's container, so they are read under
                    // that container's read lock.
                    using (context.ContainerReadLock(context.Project.FileManager.ContainerReference))
                    {
                        foreach (DataReference dataRef in context.Project.FileManager.CurrentFiles)
                        {
                            Boolean bFoundFile = false;
                            String tempString = (String)context.Project.GetProperty(dataRef, "Location");
                            String[] tempString2 = tempString.Split('\\');
                            if (tempString2.Length > tempArray.Length)
                                bFoundFile = true;
                            // Walks the trailing path segments of this file's location against the
                            // same trailing segments of the model file's full path, ignoring case
                            // with invariant culture. The flag is set on any mismatch, so a file
                            // is taken only when every compared segment matches.
                            for (int i = Math.Min(tempString2.Length, tempArray.Length); i > 0; i--)
                            {
                                if (!tempArray[tempArray.Length - i].ToLower(CultureInfo.InvariantCulture).
                                                                     Equals(tempString2[tempString2.Length - i].ToLower(CultureInfo.InvariantCulture)))
                                {
                                    bFoundFile = true;
                                }
                            }
                            // The first current project file whose trailing segments all match
                            // becomes the system's file reference, and its stored location
                            // replaces the file name, so later steps open the project's copy.
                            if (!bFoundFile)
                            {
                                solnDataObject.FileReference = dataRef;
                                solnDataObject.FileName = tempString;
                                break;
                            }
                        }
                    }
                }
            }
            
            // The call to IPC.SendMessageToAd is blocking on a remote process.
            // It is possible that calling SendMessageToAd has caused an opportunity for
            // another remote process to execute a blocking write back call. This results
            // in an inter-machine deadlock.
            // The work around currently to reduce the possibility of the dead-lock is
            // to call SendMessageToAd at the end of the command. This reduces the amount
            // of remote callbacks that are ongoing when the blocking call is made.
            
            // Check to see if AUTODYN already open and if input file has been modifyed
            if(autoeditor.IsIPCOpen())
            {
                
                // Reload only when the input file changed since the last hand-off; the flag is
                // cleared before the send so the same change is not loaded twice.
                if(solnDataObject.bFileChanged == true)
                {
                    // Sent new filemessage
                    String strUpdateFilePath = null;
                    strUpdateFilePath = solnDataObject.FileName;
                    if(File.Exists(strUpdateFilePath))
                    {
    	                // Create backup copy of file, uses the backup routine in the FileManager
    					context.Project.FileManager.BackupFile(strUpdateFilePath);

	                    solnDataObject.bFileChanged = false;
	                    
                        String messageID = "LOAD";
                        String messageData = strUpdateFilePath;
	                    autoeditor.SendMessageToAd(messageID, messageData);
                    }
                }
                else if(solnDataObject.CAERepReference != null)
                {
                    String caeRepFileName = null;
                    String caeRepFullFilePath = null;
                    String caeRepFilePathToCwd = null;
                    caeRepFileName = DataModelHelper.GetProperty<String>(context, solnDataObject.CAERepReference, "Location");
                    if(File.Exists(caeRepFileName))
                    {
                        Utilities.CopyFilesLocal(caeRepFileName, fullSystemDirectory, context, Container);

                        caeRepFullFilePath = Path.GetFileName(caeRepFileName);
                        caeRepFilePathToCwd = fullSystemDirectory + @"\" + caeRepFullFilePath;
                        
                        String messageID = "NREP";
                        String messageData = caeRepFilePathToCwd;
	                    autoeditor.SendMessageToAd(messageID, messageData);

                        Addin.SetSolutionState(context, SolutionStateType.eSolutionState, Melmedex.ProjectSchematic.State.Ready, autoeditor.GetSolutionDCR());
                        solnDataObject._solutionState.State = Melmedex.ProjectSchematic.State.Ready;
                        Utilities.SetStatesUpdated(context, autoeditor.GetSolutionDCR());
                    }
                    else
                    {
                        Addin.SetSolutionState(context, SolutionStateType.eSolutionState, State.Unknown, autoeditor.GetSolutionDCR());
                        Utilities.SetStatesUpdated(context, autoeditor.GetSolutionDCR());
                        StandardMessageEvent standardMessageEvent =
                            new StandardMessageEvent(MessageType.Error,
                                "CAERepUpdateError",
                                "AUTODYN" , "AUTODYN CAERep Update",
                                "The CAERep for the update was unavailable.");
                        EventManager.FrameworkInstance.PublishAndWait(standardMessageEvent);
                    }
                }
            }
            else
            {
                // The ManualResetEvent needs initialising to spot the AVS startup window
                if(autoeditor._mreAvsStartup == null)
                {
                    autoeditor._mreAvsStartup = new ManualResetEvent(false);
                }
                else
                {
                    autoeditor._mreAvsStartup.Reset();
                }

                // Start new session of AUTODYN
                Boolean bEditorStarted = false;
                if((solnDataObject.FileName != "") && (solnDataObject.FileName != null))
                {
                    string strOpenFilePath = null;
                    strOpenFilePath = solnDataObject.FileName;
                    
                    // check the file exists
                    if(File.Exists(strOpenFilePath))
                    {
                        // Create backup copy of file, uses the backup routine in the FileManager
			            context.Project.FileManager.BackupFile(strOpenFilePath);

			            if (solnDataObject.bFileChanged == true)
	                    {
	                        solnDataObject.bFileChanged = false;
	                    }
	                    
                        autoeditor.bStartedWithFile = true;
                        StartAUTODYNWithFileForSolution(solnDataObject, strOpenFilePath, autoeditor, fullSystemDirectory);
                        bEditorStarted = true;
                    }
                    else if (solnDataObject.FileReference != null)
                    {
                        String tempFilePath = null;
                        strOpenFilePath = DataModelHelper.GetProperty<String>(context, solnDataObject.FileReference, "Location");
                        if (File.Exists(strOpenFilePath))
                        {
                            tempFilePath = Path.GetDirectoryName(strOpenFilePath);

                            DataReference dataRef = null;
                            using (context.ContainerReadLock(Container))
                            {
                                // Takes the first AutodynSetup object in the container; this
                                // throws if there is none.
                                dataRef = context.Project.GetDataReferencesByType(Container, "AutodynSetup").First();
                            }
                            DataModelHelper.SetProperty<String>(context, dataRef, "FileName", strOpenFilePath);
                            DataModelHelper.SetProperty<String>(context, dataRef, "Directory", tempFilePath);

                            // Create backup copy of file, uses the backup routine in the FileManager
                            context.Project.FileManager.BackupFile(strOpenFilePath);

                            if (solnDataObject.bFileChanged == true)
                            {
                                solnDataObject.bFileChanged = false;
                            }

                            autoeditor.bStartedWithFile = true;
                            StartAUTODYNWithFileForSolution(solnDataObject, strOpenFilePath, autoeditor, fullSystemDirectory);
                            bEditorStarted = true;
                        }
                    }
                    else if(solnDataObject.CAERepReference != null)
                    {
                        String caeRepFileName = null;
                        String caeRepFileNameBit = null;
                        
                        caeRepFileName = DataModelHelper.GetProperty<String>(context, solnDataObject.CAERepReference, "Location");
                        
                        if(File.Exists(caeRepFileName))
                        {
                            caeRepFileNameBit = Path.GetFileName(caeRepFileName);
                            strOpenFilePath = fullSystemDirectory + @"\" + caeRepFileNameBit;
                            
                            Utilities.CopyFilesLocal(caeRepFileName, fullSystemDirectory, context, Container);
                            
                            autoeditor.bStartedWithFile = true;
                            StartAUTODYNWithFileForSolutionWithState(solnDataObject, strOpenFilePath, autoeditor, fullSystemDirectory, Melmedex.ProjectSchematic.State.Result);
                            bEditorStarted = true;
                        }
                        else
                        {
                            PublishEditSetupError(autoeditor);  // No file present to use for startup
                        }
                    }
                    else
                    {
                        PublishEditSetupError(autoeditor);  // No file present to use for startup
                    }
	                // The window title, CWD and OPF messages are sent on every branch of this
	                // file-name case, including the error branches, so the editor always receives
	                // the working directory.
	                Utilities.SendWindowTitleToAutodyn(autoeditor, solnDataObject);
                    
                    // Now straight away set the current working directory for the model being opened
                    String messageID = "CWD";
                    String messageData = fullSystemDirectory;
					// The WBIPC in AUTODYN can handle a new file loaded or
					// a new cwd but not at the same time. Therefore send the cwd first.
                    autoeditor.SendMessageToAd(messageID, messageData);
	                
                    // Blocks until the editor signals that its startup window appeared; sending
                    // the file before that point would reach a session not yet ready to process
                    // it.
                    if (bEditorStarted)
                        autoeditor._mreAvsStartup.WaitOne();
                    // But add some delay 
                    // This is due to the delay in AUTODYN starting up and the time it takes for 
                    // the startup sequence to process the first message. This seems to split 
                    // everything up and prevent the blocking situation i.e. trying to send queued
                    // messages during a LOAD, when the AUTODYN_IPC session is not ready to process them yet
                    // (at that point in the routine).
                    Thread.Sleep(500);
                    messageID = "OPF";
                    // The new AUTODYN IPC accepts a filename as a single message 
                    messageData = strOpenFilePath+ @"00000000000000000000";
                    autoeditor.SendMessageToAd(messageID, messageData);

                    // Send new CAERep via different path as in the WB update

                    if (solnDataObject.bForceUpdate)
                    {
                        solnDataObject.bForceUpdate = false;

                        String caeRepFileName = null;
                        String caeRepFileNameBit = null;
                        String caeRepFilePathToCwd = null;

                        caeRepFileName = DataModelHelper.GetProperty<String>(context, solnDataObject.CAERepReference, "Location");

                        if (File.Exists(caeRepFileName))
                        {
                            caeRepFileNameBit = Path.GetFileName(caeRepFileName);
                            caeRepFilePathToCwd = fullSystemDirectory + @"\" + caeRepFileNameBit;

                            Utilities.CopyFilesLocal(caeRepFileName, fullSystemDirectory, context, Container);

                            messageID = "NREP";
                            messageData = caeRepFilePathToCwd;
                            autoeditor.SendMessageToAd(messageID, messageData);

                            Addin.SetSolutionState(context, SolutionStateType.eSolutionState, Melmedex.ProjectSchematic.State.Ready,
                                   autoeditor.GetSolutionDCR());
                            solnDataObject._solutionState.State = Melmedex.ProjectSchematic.State.Ready;
                            Utilities.SetStatesUpdated(context, autoeditor.GetSolutionDCR());
                        }
                    }

                    // After any start the solution shows Ready and the matching results cell, when
                    // one exists, shows UpToDate.
                    Addin.SetSolutionState(context, SolutionStateType.eSolutionState,
                                     Melmedex.ProjectSchematic.State.Ready, autoeditor.GetSolutionDCR());

                    // Also set the results state
                    DataContainerReference results = Utilities.GetMatchingResultsCell(context, autoeditor.GetSolutionDCR());
                    if (results != null)
                    {
                        Addin.SetSolutionState(context, SolutionStateType.eResultsState,
                                           Melmedex.ProjectSchematic.State.UpToDate, results);
                    }

                    solnDataObject._solutionState.State = Melmedex.ProjectSchematic.State.Ready;
                    // States are marked updated after they are set so the project view refreshes
                    // for both cells.
                    Utilities.SetStatesUpdated(context, autoeditor.GetSolutionDCR());

                    if (results != null)
                    {
                        Utilities.SetStatesUpdated(context, results);
                    }
                }
                else if (solnDataObject.CAERepReference != null)
                {
                    String caeRepFileName = null;
                    String caeRepFileNameBit = null;
                    String caeRepFilePathToCwd = null;

                    caeRepFileName = DataModelHelper.GetProperty<String>(context, solnDataObject.CAERepReference, "Location");
                    caeRepFileNameBit = Path.GetFileName(caeRepFileName);
                    caeRepFilePathToCwd = fullSystemDirectory + @"\" + caeRepFileNameBit;

                    Utilities.CopyFilesLocal(caeRepFileName, fullSystemDirectory, context, Container);

                    if (solnDataObject.bFirstXFer)
                    {
                        solnDataObject.bFirstXFer = false;
                    }

                    // Started from a hand-off file rather than a user model, so this is recorded
                    // as not started with a file.
                    autoeditor.bStartedWithFile = false;
                    StartAUTODYNWithFileForSolutionWithState(solnDataObject, caeRepFilePathToCwd,
                                   autoeditor, fullSystemDirectory, Melmedex.ProjectSchematic.State.Ready);

                    String messageID = "CWD";
                    String messageData = fullSystemDirectory;
                    // The WBIPC in AUTODYN can handle a new file loaded or
                    // a new cwd but not at the same time. Therefore send the cwd first.
                    autoeditor.SendMessageToAd(messageID, messageData);
                    Utilities.SendWindowTitleToAutodyn(autoeditor, solnDataObject);

                    // Same startup wait and pause as the file-name case before sending OPF.
                    autoeditor._mreAvsStartup.WaitOne();

                    Thread.Sleep(500);

                    messageID = "OPF";
                    messageData = caeRepFilePathToCwd;
                    autoeditor.SendMessageToAd(messageID, messageData);

                    // Material conditions are copied into the system directory under the
                    // reference's name, overwriting any earlier copy, then sent with zero X, Y and
                    // Z offsets; an empty name skips this step.
                    if ((solnDataObject.MaterialConditionsReference != null) &&
                        (solnDataObject.MaterialConditionsReference.Name != ""))
                    {
                        String strMaterialCondFilePath = null;
                        messageID = "RMF";
                        messageData = fullSystemDirectory;
                        strMaterialCondFilePath =
                            messageData + @"\" + solnDataObject.MaterialConditionsReference.Name;
                        String tempLocation = DataModelHelper.GetProperty<String>(context, solnDataObject.MaterialConditionsReference, "Location");
                        File.Copy((String)tempLocation, strMaterialCondFilePath, true);
                        messageData = strMaterialCondFilePath;
                        autoeditor.SendMessageToAd(messageID, messageData);

                        messageID = "RMX";
                        messageData = "0.0";
                        autoeditor.SendMessageToAd(messageID, messageData);
                        messageID = "RMY";
                        messageData = "0.0";
                        autoeditor.SendMessageToAd(messageID, messageData);
                        messageID = "RMZ";
                        messageData = "0.0";
                        autoeditor.SendMessageToAd(messageID, messageData);
                    }
                }
                else // There is no input file associated and no WB restart file either
                {
                    StartAUTODYNForSolutionWithState(solnDataObject, autoeditor, fullSystemDirectory, Melmedex.ProjectSchematic.State.UpToDate);
                    autoeditor._mreAvsStartup.WaitOne();

                    Thread.Sleep(500);
                    String messageID = "AD:";
                    String messageData = "NewModel";
                    autoeditor.SendMessageToAd(messageID, messageData);

                    Utilities.SendWindowTitleToAutodyn(autoeditor, solnDataObject);

					// It helps to set the NAME 
					messageID = "NAME";
					// The system name is lower-cased with the current culture and wrapped in
					// braces together with the working directory, followed by the fixed suffix
					// shown.
					messageData = "{" + solnDataObject.SystemName.ToLower() + "}{"
						 + fullSystemDirectory + "}0000000000000000";
					autoeditor.SendMessageToAd(messageID, messageData);
                }
            }
        }

        /// <summary>
        /// When setbat.dat is found in the app data or install directory, writes the working
        /// directory twice into savedirs.dat in app data, replacing its contents. Nothing is
        /// written when the file is absent.
        /// </summary>
        private void HasSetbat(String currentWorkingDirectory)
        {
            Boolean bExists = false;
            String localFile = null;

            localFile = Path.Combine(Addin.AUTODYNAppDataDirectory, SETBAT_DAT);
            if (File.Exists(localFile))
                bExists = true;

            localFile = Path.Combine(Addin.AUTODYNInstallDirectory, SETBAT_DAT);
            if (File.Exists(localFile))
                bExists = true;

            localFile = Path.Combine(Addin.AUTODYNAppDataDirectory, SETBAT_DAT);
            if (File.Exists(localFile))
                bExists = true;

            if (bExists)
            {
                localFile = Path.Combine(Addin.AUTODYNAppDataDirectory, "savedirs.dat");
                using (StreamWriter sw = new StreamWriter(localFile, false))
                {
                    sw.WriteLine(currentWorkingDirectory);
                    sw.WriteLine(currentWorkingDirectory);
                    sw.Close();
                }
            }
        }

		/// <summary>
		/// Reports missing input files to the user and leaves the solution in the Unknown state.
		/// </summary>
		private void PublishEditSetupError( AUTODYNIPC ipc )
		{
			// show a dialog stating what's wrong
			StandardMessageEvent standardMessageEvent =
				new StandardMessageEvent(MessageType.Error,
					"EditSetup",
					"AUTODYN", "AUTODYN Edit",
					"The input files for this project do not exist.");
			EventManager.FrameworkInstance.PublishAndWait(standardMessageEvent);
			Addin.SetSolutionState(CurrentContext.AsWriteContext, SolutionStateType.eSolutionState,
								   Melmedex.ProjectSchematic.State.Unknown, ipc.GetSolutionDCR());
			Utilities.SetStatesUpdated(CurrentContext.AsWriteContext, ipc.GetSolutionDCR());
		}

		private void StartAUTODYNForSolutionWithState(AUTODYNSolutionDataObject solnDataObject, AUTODYNIPC ipc,
											  String cwd, Melmedex.ProjectSchematic.State schematicState)
		{
			StartAUTODYNWithFileForSolutionWithState(solnDataObject, String.Empty, ipc, cwd, schematicState);
		}

		/// <summary>
		/// Starts the editor and then updates the solution state; the path may be empty to start
		/// without a file.
		/// </summary>
		private void StartAUTODYNWithFileForSolutionWithState(AUTODYNSolutionDataObject solnDataObject, String newFilePath, AUTODYNIPC ipc,
											  String cwd, Melmedex.ProjectSchematic.State schematicState)
		{
			StartAUTODYNWithFileForSolution(solnDataObject, newFilePath, ipc, cwd);
			SetSolutionState(solnDataObject, SolutionStateType.eSolutionState, schematicState, ipc);
		}

		private void StartAUTODYNForSolution(AUTODYNSolutionDataObject solnDataObject, AUTODYNIPC ipc, String cwd)
		{
			StartAUTODYNWithFileForSolution(solnDataObject, String.Empty, ipc, cwd);
		}

        /// <summary>
        /// A user executable, when set, takes priority over the built-in start. Otherwise the first
        /// Precision entry decides: exactly "Single" starts single precision, any other value
        /// starts double. Precision must hold at least one entry.
        /// </summary>
        private void StartAUTODYNWithFileForSolution(AUTODYNSolutionDataObject solnDataObject, String newFilePath, AUTODYNIPC ipc, String cwd)
		{
			if (solnDataObject.strUserExecutable != "")
			{
				ipc.StartUserAUTODYNWithFile(solnDataObject.strUserExecutable, newFilePath, cwd);
			}
			else
			{
                Boolean isDoublePrecision = !solnDataObject.Precision[0].Equals("Single");
		        ipc.StartAUTODYN(isDoublePrecision, cwd, newFilePath);
			}
			// Records that the editor has been opened for this solution.
			solnDataObject.iOpen = 1;
		}

		/// <summary>
		/// Sets the solution cell of the IPC's container to the requested state, both in the project and in
		/// the data object, and marks the state updated.
		/// </summary>
		private void SetSolutionState(AUTODYNSolutionDataObject solnDataObject,
								  SolutionStateType solutionStateType,
								  Melmedex.ProjectSchematic.State schematicState,
								  AUTODYNIPC ipc)
		{
			Addin.SetSolutionState(CurrentContext.AsWriteContext, SolutionStateType.eSolutionState,
									  schematicState, ipc.GetSolutionDCR());
			solnDataObject._solutionState.State = schematicState;
			Utilities.SetStatesUpdated(CurrentContext.AsWriteContext, ipc.GetSolutionDCR());
		}
    }
}
