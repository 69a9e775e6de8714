/*
 * Runs the Update of an FE Modeler setup container on a worker thread. It opens the editor, brings
 * the internal model and parameters up to date, writes one output file per downstream connection
 * and then signals that outputs are generated. ExecuteCommand registers OnInterrupt, starts
 * ExecuteCommandProxy on a ThreadWrapper and joins it; the proxy calls ExecuteCommandStub and
 * afterwards closes an editor that was not running before the update. Before any editor work, the
 * stub copies the current model files to temporary files or records the importation status, so
 * that RecoverFromAbort can restore them after an interruption. The m_UpdateAborted flag is set by
 * OnInterrupt, shared by the threads, and decides whether a caught thread abort counts as an
 * interruption; the temporary copies are deleted in the finally block of ExecuteCommand.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.FEModeler.Core.Commands.HelperClasses;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.FEModeler.Core.Queries;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// Updates the specified Container. This command is called when the User issues an Update GUI operation on an FE Model component.
    /// This causes the internal objects of the component to update and produces all output data necessary for the possible downstream components.
    /// </summary>
    [Command("UpdateSetup",
             Exposure = ExposureLevel.Public,
             Namespace = "FEModeler")]
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "Update")]
    public class UpdateSetupCommand : FEMCommand
    {
        #region Public Members
        /// <summary>
        /// The container to be updated.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        #endregion

        #region Public Methods
        /// <summary>
        /// Runs on the calling thread and blocks until the worker finishes. Order matters: the busy
        /// check and progression come first, and the interruption handler is attached before the
        /// worker starts so that a cancel during the update reaches OnInterrupt. The finally block
        /// detaches both and deletes the abort backups whatever the outcome.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            CheckForEditorBusyness(context, Container);

            string startupMessage = Message.Format("Updating the Setup cell");
            AttachProgression(context, Container, startupMessage);
            context.CommandCancellationStatusChanged += OnInterrupt;
            try
            {
                // Cleared before each run so that a flag left over from an earlier interrupted run
                // does not turn a genuine thread abort into a recovery.
                m_UpdateAborted = false;
                m_UpdateThread = new ThreadWrapper(
                    new System.Threading.ParameterizedThreadStart(
                              ExecuteCommandProxy));
                // The context is passed as the thread start argument; ExecuteCommandProxy casts it
                // back to IFullContext.
                m_UpdateThread.Start(context);

                // Waits on the worker through JoinAndRethrow; the catch blocks below handle what
                // it throws.
                m_UpdateThread.JoinAndRethrow();
            }
            catch (System.Threading.ThreadAbortException) //We explicitly catch that because of the CrossAppDomainException
            {
                // OnInterrupt sets m_UpdateAborted just before it aborts the worker, so a true
                // value marks an interruption requested through cancellation. In that case the
                // backed-up state is restored and the exception is not rethrown, so ExecuteCommand
                // returns normally.
                if (m_UpdateAborted) //It's a fake thread abort, we don't stop the command.
                {
                    RecoverFromAbort(context);
                }
                else //It's a real one, resend it to let the crossAppDomainException to be generated if necessary.
                {
                    throw;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                context.CommandCancellationStatusChanged -= OnInterrupt;
                DetachProgression(context, Container);
                // Runs after the catch blocks, so RecoverFromAbort has already restored from the
                // temporary copies before they are deleted.
                CleanUpBackupFilesForAbort();
            }
        }
        /// <summary>
        /// Rejects any container whose type string is not exactly the FEMSetup type; string.Equals
        /// here compares ordinally and is case-sensitive.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            String containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Worker thread running ExecuteCommandProxy; it is kept as a field so that OnInterrupt can
        /// abort it.
        /// </summary>
        private ThreadWrapper m_UpdateThread;
        /// <summary>
        /// Built in ExecuteCommandStub from the downstream connections, with one entry per
        /// connected output type; each entry is marked processed once its file is written.
        /// </summary>
        private ListOperations m_Operations;

        /// <summary>
        /// One pending output: the downstream type name, the data entity holding its Location
        /// property, and whether it has been written.
        /// </summary>
        private sealed class Operation
        {
            public String Name;
            public DataReference DataEntity;
            public Boolean Processed;

            /// <summary>
            /// Relative weight of the output in the progress bar: the FE Modeler file counts 10,
            /// the Parasolid file 7 and each other known output 1. Any other name throws, so
            /// GetTotalLoads, and with it GetPartForOperation, fails if the list contains an
            /// unknown type.
            /// </summary>
            public double Load
            {
                get
                {
                    switch (Name)
                    {
                        case "ParasolidFile":
                            return 7;
                        case "FEModelerFile":
                            return 10;
                        case "MELMEDEXInputFile":
                            return 1;
                        case "ACMOFile":
                            return 1;
                        case "FiniteElementModelMaterials":
                            return 1;
                        default:
                            throw new Exception("Unknown Operation Name");
                    }
                }
            }
        }

        private sealed class ListOperations : List<Operation>
        {
            /// <summary>
            /// Returns the first operation with the given name, or null when none matches, because
            /// Find yields the default value for a reference type.
            /// </summary>
            public Operation this[String operationName]
            {
                get
                {
                    return Find(delegate(Operation op)
                                {
                                    if (op.Name != operationName)
                                    {
                                        return false;
                                    }
                                    return true;
                                });
                }
            }

            /// <summary>
            /// Creates one unprocessed operation per dictionary entry. Dictionary keys are unique,
            /// so each name appears at most once and the name indexer is unambiguous.
            /// </summary>
            public ListOperations(Dictionary<String, DataReference> typesAndDatas)
            {

                Operation op;
                foreach (var kpv in typesAndDatas)
                {
                    op = new Operation();
                    op.Name = kpv.Key;
                    op.DataEntity = kpv.Value;
                    op.Processed = false;
                    Add(op);
                }
            }
            /// <summary>
            /// True when every operation has been written. An empty list also returns true, so a
            /// setup with no downstream connections passes the final check.
            /// </summary>
            public bool AllProcessed()
            {
                return TrueForAll(delegate(Operation op)
                                  {
                                      return op.Processed;
                                  });
            }
            public bool Contains(String operationName)
            {
                Operation op = this[operationName];
                if (op == null)
                {
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Sums the weights of all operations, processed or not, so the total stays the same
            /// while outputs are written. For example, a Parasolid file and a Materials output give
            /// 7 + 1 = 8.
            /// </summary>
            public double GetTotalLoads()
            {
                double totalLoads = 0;
                ForEach(delegate(Operation op)
                        {
                            totalLoads = totalLoads + op.Load;
                        });
                return totalLoads;
            }
        }
        private sealed class ThreadedUpdateCommandArguments
        {
            public IFullContext
                CommandContext;

            public Exception ReturnedException;

            public ThreadedUpdateCommandArguments(IFullContext context)
            {
                CommandContext = context;
                ReturnedException = null;
            }
        }

        /// <summary>
        /// Worker thread entry point. It clears the editor status and runs the update. In the
        /// finally block it closes the editor only when the editor was seen as not running before
        /// this update and no interruption occurred; if saving and exiting throws, the editor is
        /// killed instead. If the update fails before the status is read, the status stays null and
        /// the editor is left as it is.
        /// </summary>
        private void ExecuteCommandProxy(Object commandContext)
        {
            IFullContext context = (IFullContext) commandContext;
            try
            {
                m_bIsEditorRunning = null;

                ExecuteCommandStub(commandContext);
            }
            finally
            {
                // After an interruption, OnInterrupt has already killed the editor, so no exit is
                // attempted here.
                if (!m_UpdateAborted) //No interruption here !
                {
                    if (m_bIsEditorRunning.HasValue && !m_bIsEditorRunning.Value)
                    {
                        try
                        {
                            ExitInvoker.InvokeAndWait(context, Container, ExitCommand.ExitOptions.SaveAndExit);
                        }
                        catch (Exception)
                        {
                            ExitInvoker.InvokeAndWait(context, Container, ExitCommand.ExitOptions.Kill);
                        }
                    }
                }
            }
        }

        private String GenericUpdateErrorMessage()
        {
            return Message.Format("An error occurred during the Update");
        }
        /// <summary>
        /// Editor status read at the start of the update: null until it is read, false when the
        /// editor was not running before the update.
        /// </summary>
        private Boolean? m_bIsEditorRunning;
        /// <summary>
        /// Set by OnInterrupt and read both on the worker and on the command thread.
        /// </summary>
        private Boolean m_UpdateAborted;
        /// <summary>
        /// Importation status to restore on abort; NotApplicable means the file copies below are
        /// used instead.
        /// </summary>
        private ImportationStatus m_SavedImportationStatus;
        /// <summary>
        /// Model file paths read from the FEM model properties FEMFilePath and RSXFilePath; they
        /// are empty when no model file existed.
        /// </summary>
        private String m_SourceFEDB;
        private String m_SourceRSX;
        /// <summary>
        /// Temporary copies of those files taken before the update; empty when no copy was made.
        /// </summary>
        private String m_SavedFEDB;
        private String m_SavedRSX;


        /// <summary>
        /// Share of the remaining progression for one output, in proportion to its weight. With a
        /// Parasolid file (7) and an FE Modeler file (10) connected and a remaining percentage of
        /// 68, the Parasolid part is 68 × 7 / 17 = 28. The name must be in m_Operations, otherwise
        /// the indexer returns null and reading Load throws.
        /// </summary>
        private double GetPartForOperation(String operationName)
        {
            return RemainingProgressionPercentage * (m_Operations[operationName].Load / m_Operations.GetTotalLoads());
        }


        /// <summary>
        /// Handles cancellation requests. When abort is never possible, it only publishes a warning
        /// and the update keeps running. When abort is possible, it ends the progression and sets
        /// m_UpdateAborted before aborting the worker, so the catch in ExecuteCommand and the
        /// proxy's finally both see the flag; it then kills the editor. Other statuses are ignored.
        /// </summary>
        void OnInterrupt(object sender, CommandCancellationStatusChangedEventArgs e)
        {
            IFullContext context = e.Context;
            CommandCancellationStatus status = e.Status;
            if (status == CommandCancellationStatus.AbortAlwaysImpossible)
            {
                ErrorHelper.PublishWarningMessage(Message.Format("The FE Modeler Editor cannot be interrupted. You can stop it but you will lose every data since the last Editor closing."));
            }
            else if (status == CommandCancellationStatus.AbortPossible)
            {
                AbortProgression(context, Container);
                m_UpdateAborted = true;
                m_UpdateThread.Abort();
                ExitInvoker.InvokeAndWait(context, Container, ExitCommand.ExitOptions.Kill);
			}
        }

        /// <summary>
        /// Prepares restore data for an interruption. All fields are reset first so that nothing
        /// from a previous run is restored. When the model file path is empty or the file does not
        /// exist, only the importation status is kept, with Imported lowered to NotYetImported, and
        /// no files are copied. Otherwise the model file and, if present, the RSX file are copied
        /// to temporary files.
        /// </summary>
        private void BackupFilesForAbort(IFullContext context)
        {
            m_SavedImportationStatus = ImportationStatus.NotApplicable;
            m_SourceFEDB = string.Empty;
            m_SourceRSX = string.Empty;
            m_SavedFEDB = string.Empty;
            m_SavedRSX = string.Empty;

            DataReference femModel = Addin.GetFEMModel(context, Container);
            m_SourceFEDB = Addin.GetPropertyForProjectFile(context, femModel, "FEMFilePath");
            m_SourceRSX = Addin.GetPropertyForProjectFile(context, femModel, "RSXFilePath");
            if (String.IsNullOrEmpty(m_SourceFEDB) || !File.Exists(m_SourceFEDB))
            {
                //Backup the control state, and set it to not imported in case of abort.
                DataReference femInternalModel = Addin.GetFEMInternalModel(context, Container);
                m_SavedImportationStatus = DataModelHelper.GetProperty<ImportationStatus>(context, femInternalModel, "UserFileImported");
                //Saved status is needed only for abort. Reset it to NotYetImported if needed.
                if (m_SavedImportationStatus == ImportationStatus.Imported)
                {
                    m_SavedImportationStatus = ImportationStatus.NotYetImported;
                }
                m_SourceFEDB = string.Empty;
                m_SourceRSX = string.Empty;
                return;
            }

            if (!string.IsNullOrEmpty(m_SourceFEDB) && File.Exists(m_SourceFEDB))
            {
                m_SavedFEDB = ApplicationConfiguration.DefaultConfiguration.GetTempFileName(true);
                File.Copy(m_SourceFEDB, m_SavedFEDB, true);
            }
            if (!string.IsNullOrEmpty(m_SourceRSX) && File.Exists(m_SourceRSX))
            {
                m_SavedRSX = ApplicationConfiguration.DefaultConfiguration.GetTempFileName(true);
                File.Copy(m_SourceRSX, m_SavedRSX, true);
            }
        }

        /// <summary>
        /// Deletes the temporary copies and clears their paths. Paths that are empty, or whose file
        /// is gone, are skipped, so calling this when no backup was made does nothing.
        /// </summary>
        private void CleanUpBackupFilesForAbort()
        {
            if (!string.IsNullOrEmpty(m_SavedFEDB) && File.Exists(m_SavedFEDB))
            {
                File.Delete(m_SavedFEDB);
                m_SavedFEDB = string.Empty;
            }
            if (!string.IsNullOrEmpty(m_SavedRSX) && File.Exists(m_SavedRSX))
            {
                File.Delete(m_SavedRSX);
                m_SavedRSX = string.Empty;
            }
        }

        /// <summary>
        /// The two restore paths exclude each other. A saved importation status is written back to
        /// UserFileImported and the files are left alone; otherwise each saved copy is copied over
        /// its source path, overwriting what the interrupted update left there.
        /// </summary>
        private void RecoverFromAbort(IFullContext context)
        {
            //Need to restore control state
            if (m_SavedImportationStatus != ImportationStatus.NotApplicable)
            {
                DataReference femInternalModel = Addin.GetFEMInternalModel(context, Container);
                DataModelHelper.SetProperty<ImportationStatus>(context, femInternalModel, "UserFileImported", m_SavedImportationStatus);
                return;
            }
            //Restore FEDB file if any.
            if (!string.IsNullOrEmpty(m_SavedFEDB) && File.Exists(m_SavedFEDB) && !string.IsNullOrEmpty(m_SourceFEDB))
            {
                File.Copy(m_SavedFEDB, m_SourceFEDB, true);
            }
            //Restore RSX file if any.
            if (!string.IsNullOrEmpty(m_SavedRSX) && File.Exists(m_SavedRSX) && !string.IsNullOrEmpty(m_SourceRSX))
            {
                File.Copy(m_SavedRSX, m_SourceRSX, true);
            }
        }

        /// <summary>
        /// Performs the update on the worker thread. The backups come before the editor is queried
        /// or opened, so an interruption at any later step can be undone. The steps then run in a
        /// fixed order: refresh the internal model, run AutomaticUpdateSetupCommand, which can end
        /// the update early, open the editor, push geometry and parameter changes, write each
        /// connected output, and signal that outputs were generated.
        /// </summary>
        private void ExecuteCommandStub(Object contextObj)
        {
            IFullContext context = (IFullContext) contextObj;

            Addin.BackupFiles(context, Container);

            // Used in case of Abort
            BackupFilesForAbort(context);

            Output<Boolean> isEditorRunning = new Output<Boolean>();
            EditorStatusInvoker.InvokeAndWait(context, Container, isEditorRunning, null, null);
            m_bIsEditorRunning = isEditorRunning.Get();

            // Only the presence of the variable matters: any value, even an empty one, makes the
            // non-batch flag true for the refresh and edit invocations below.
            String noBatchMode = Environment.GetEnvironmentVariable("MELVIREN_FE_NOBATCHMODE");


            // Refresh the internal model first if it is not up to date
            DataReference femInternalModelReference = Addin.GetFEMInternalModel(context, Container);
            InternalModelObject obj = DataModelHelper.TryBind<InternalModelObject>(context, femInternalModelReference);
            // The refresh runs only when the internal model state is not UpToDate, inside a
            // sub-progression of 10.
            if (obj.State.State != Melmedex.ProjectSchematic.State.UpToDate)
            {
                EnterSubProgression(context, Container, 10, Message.Format("Refreshing the Setup cell"), false);
            	RefreshSetupInvoker.InvokeAndWait(context, Container, true, noBatchMode != null, true);
				LeaveSubProgression(context, Container);
            }

            Output<Boolean> isMgr = new Output<Boolean>();
            AutomaticUpdateSetupCommand.InvokeAndWait(context, Container, isMgr);
            // When the output is true, the rest of the update is skipped, including output
            // generation and SignalOutputsGenerated.
            if(isMgr.Get())
            {
				return;
            }
            

            // Warn the user about a critical Update on a FE component. Note that it's non-blocking (the Editor will open), unlike an UpToDateQuery based one.
            if (Addin.IsFEModelProblematicForUpdates(context, Container) == true)
            {
                // The warning is only published, and the update goes on.
                ErrorHelper.PublishWarningMessage(Message.Format("The settings and internal objects of the Model cell of the system {0} may change. Please edit this cell to verify changes.", Addin.GetFESystemDisplayName(context, Container)));
            }


            EditInvoker.InvokeAndWait(context, Container, noBatchMode != null);
            CheckForEditorReadOnlyMode(context, Container, Message.Format("The FE Modeler Editor could not be updated"));


            DataReference femInternalModel = Addin.GetFEMInternalModel(context, Container);
            // Both flags are read after the editor is open, and they decide which of the two
            // editor update steps below run.
            Boolean ModifiedGeometry = DataModelHelper.GetProperty<Boolean>(context, femInternalModel, "NeedsUpdate");
            ParameterHandlerObject paramHandlerObj = Addin.GetFEMParameterHandlerObj(context, Container);
            Boolean parametersInSync = paramHandlerObj.AreParameterValuesSynchronized(context, Container);

            DownstreamConnectionsObject downstreamConnections = Addin.GetDownstreamConnections(context, Container);
            // Must be built before any GetPartForOperation call, since that method reads its
            // weights from this list.
            m_Operations = new ListOperations(downstreamConnections.GetTypesAndData(context));

            EditorConnection Connection = Addin.GetFEMEditorConnection(context, Container);
            if (Connection == null)
            {
                throw new InvalidOperationException("The Editor Connection should not be null");
            }
            // UpdateAll is sent only when the internal model reports NeedsUpdate.
            if (ModifiedGeometry)
            {
                EnterSubProgression(context, Container, 20, Message.Format("Updating the Internal Model"));
                Connection.CallEditorMember("UpdateAll", GenericUpdateErrorMessage());
				LeaveSubProgression(context, Container);
            }

            Dictionary<string, Double> parametersForEditor;
            // Unsynchronized parameters are sent and the parameterized configurations rebuilt,
            // using a quarter of the remaining progression. Only after that are the values marked
            // synchronized, so a failure in between leaves them unsynchronized for the next
            // update.
            if (!parametersInSync)
            {
                // Apply the parameters one more time because fileloading takes into account the current parameters (even the non modified ones)
                parametersForEditor = paramHandlerObj.GetParametersValues(context, Container);
                Connection.CallEditorMember("UpdateParameters", new object[1] { parametersForEditor }, GenericUpdateErrorMessage());

                EnterSubProgression(context, Container, RemainingProgressionPercentage / 4, Message.Format("Updating the Internal Model"));
                Connection.CallEditorMember("UpdateParameterizedConfigurations", GenericUpdateErrorMessage());
				LeaveSubProgression(context, Container);

				paramHandlerObj.SynchronizeParameterValues(context, Container);
            }

            //Generating the outputs if needed.
            // Begin with the Parasolid File
            if (m_Operations.Contains("ParasolidFile"))
            {
                DataReference parasolidFileReference = m_Operations["ParasolidFile"].DataEntity;
                string parasolidLocation = DataModelHelper.GetProperty<string>(context, parasolidFileReference, "Location");
                // Check if the directory exists and, if it doesn't, create it
                string parasolidDirectory = Path.GetDirectoryName(parasolidLocation);
                // The Parasolid and Materials branches create a missing target directory; the
                // other branches do not.
                if (!Directory.Exists(parasolidDirectory))
                {
                    Directory.CreateDirectory(parasolidDirectory);
                }
                // Now generate the Parasolid file and update the Load
                EnterSubProgression(context, Container, GetPartForOperation("ParasolidFile"), Message.Format("Generating the Parasolid file"));
                Connection.CallEditorMember("WriteParasolidFile", new object[] { parasolidLocation }, GenericUpdateErrorMessage());
                LogOutputFilesHelper.Log(parasolidLocation);
                LeaveSubProgression(context, Container);
                m_Operations["ParasolidFile"].Processed = true;
            }

            //Then the FE Modeler File
            if (m_Operations.Contains("FEModelerFile"))
            {
                DataReference feModelerFileReference = m_Operations["FEModelerFile"].DataEntity;
                string feModelerLocation = DataModelHelper.GetProperty<string>(context, feModelerFileReference, "Location");
                // Now generate the FE Modeler file and update the Load
                EnterSubProgression(context, Container, GetPartForOperation("FEModelerFile"), Message.Format("Generating the FE Modeler file"));
                Connection.CallEditorMember("WriteFEModelerFile", new object[] { feModelerLocation }, GenericUpdateErrorMessage());
                LogOutputFilesHelper.LogFilesWithFilename(feModelerLocation);
                LeaveSubProgression(context, Container);
                m_Operations["FEModelerFile"].Processed = true;
            }

            //Then the MELMEDEX Input File
            if (m_Operations.Contains("MELMEDEXInputFile"))
            {
                DataReference melmedexInputFileReference = m_Operations["MELMEDEXInputFile"].DataEntity;
                string melmedexInputLocation = DataModelHelper.GetProperty<string>(context, melmedexInputFileReference, "Location");
                // Now generate the MELMEDEX Input file and update the Load
                EnterSubProgression(context, Container, GetPartForOperation("MELMEDEXInputFile"), Message.Format("Generating the MELMEDEX Input file"));
                Connection.CallEditorMember("WriteMelmedexInputFile", new object[] { melmedexInputLocation }, GenericUpdateErrorMessage());
                LogOutputFilesHelper.Log(melmedexInputLocation);
                LeaveSubProgression(context, Container);
                m_Operations["MELMEDEXInputFile"].Processed = true;
            }

            //Then the ACMO File
            if (m_Operations.Contains("ACMOFile"))
            {
                DataReference acmoFileReference = m_Operations["ACMOFile"].DataEntity;
                string acmoLocation = DataModelHelper.GetProperty<string>(context, acmoFileReference, "Location");
                // Now generate the ACMO file and update the Load
                EnterSubProgression(context, Container, GetPartForOperation("ACMOFile"), Message.Format("Generating the Mesh file"));
                Connection.CallEditorMember("WriteACMOFile", new object[] { acmoLocation }, GenericUpdateErrorMessage());
                // The mesh file is also registered with the project, under the file reference for
                // the ACMO model type.
                RegisterFileCommand.InvokeAndWait(context, acmoLocation, null, Addin.GetFileReferenceForModelType(context, ModelType.ACMO));
                LogOutputFilesHelper.Log(acmoLocation);
                LeaveSubProgression(context, Container);
                m_Operations["ACMOFile"].Processed = true;
            }
            //Finally FiniteElementModelMaterials
            if (m_Operations.Contains("FiniteElementModelMaterials"))
            {
                DataReference FiniteElementMaterialsFileReference = m_Operations["FiniteElementModelMaterials"].DataEntity;
                string FiniteElementMaterialsFileLocation = DataModelHelper.GetProperty<string>(context, FiniteElementMaterialsFileReference, "Location");
                string directory = Path.GetDirectoryName(FiniteElementMaterialsFileLocation);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // Now generate the materials file (even if its empty) and update the Load
                try
                {
                    EnterSubProgression(context, Container, GetPartForOperation("FiniteElementModelMaterials"), Message.Format("Generating the Materials file"));
                    Connection.CallEditorMember("SaveResources", new object[] { FiniteElementMaterialsFileLocation }, GenericUpdateErrorMessage());
                    LogOutputFilesHelper.Log(FiniteElementMaterialsFileLocation);
                    LeaveSubProgression(context, Container);
                }
                catch
                {
                    throw;
                }
                m_Operations["FiniteElementModelMaterials"].Processed = true;
            }

            // An operation whose name has no branch above stays unprocessed, so an unrecognized
            // downstream type ends the update with this exception before outputs are signalled.
            if (!m_Operations.AllProcessed())
            {
                throw new InvalidOperationException("We should now have an empty list at the end of the Update process");
            }

            // Outputs are signalled under the container write lock, and only after every connected
            // output has been written.
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalOutputsGenerated(Container);
            }

        }
        #endregion
    }
}
