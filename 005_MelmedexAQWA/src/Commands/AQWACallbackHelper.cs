/*
 * Receives callbacks from the AQWA side as a remotable object and turns each one into work on the
 * project data model. SetCommandContext and SetConMgr must both run before any callback arrives,
 * because nearly every handler finds the current AQWA model by comparing each AqwaModel
 * container's ModelHash with the connection manager's model hash. Each handler wraps its work in a
 * RemotingEvent and hands it to RemotingEventHelper, usually as an asynchronous framework event.
 * The parameter create, remove and CAD-value handlers instead let IsCallOccurring choose how the
 * event is dispatched. The progress callbacks share the _isProgressStarted flag, and the state
 * callback also reads a lock-guarded ignore flag on CoreAddin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Messaging;
using Melmedex.Core.Events;

using Melmedex.Addins.Infrastructure.Remoting;
using RemotingEvent = Melmedex.Addins.Infrastructure.Remoting.FrameworkEventHandler;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Core.Commands;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;

using Melviren.AQWA.RemoteItf;
using Melmedex.ParameterManager.Queries;
using Melmedex.ParameterManager.Commands;
using Melmedex.AQWA.Commands;
using Melmedex.AQWA.Commands.Parameters;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Units;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Deriving from MarshalByRefObject means callers across an application-domain or remoting
    /// boundary hold a proxy, so every handler body runs in this instance's domain rather than in
    /// the caller's.
    /// </summary>
    public class AQWACallbackHelper : MarshalByRefObject, IAQWACallbackHelper, IAQWAParameterEventHandlers, IDisposable
    {
        /// <summary>
        /// Context for every command, query and property access below; it must be set through
        /// SetCommandContext before any handler runs or any queued event executes.
        /// </summary>
        private IFullContext _commandContext = null;
        /// <summary>
        /// Supplies the current model hash, the CallOccurring flag and the BlockStateEvents flag,
        /// and receives IsAboutToDie; it must be set through SetConMgr before callbacks arrive.
        /// </summary>
        private CoreAddin.AddinConnectionManager _addConMgr = null;

        public AQWACallbackHelper()
        {
            _disposed = false;
        }

        /// <summary>
        /// Finalizer path: Dispose(false) only marks the instance disposed, since the class holds
        /// no unmanaged resources of its own.
        /// </summary>
        ~AQWACallbackHelper()
        {
            Dispose(false);
        }

        /// <summary>
        /// Both paths end with _disposed set to true. Only the explicit Dispose call (disposing
        /// true) suppresses finalization, so the finalizer does not run again for an object already
        /// disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    System.GC.SuppressFinalize(this);
                }
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Returning null gives this remoting object an infinite lease, so the proxy held by the
        /// caller does not expire after the default lease time while the connection is alive.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Queued events read this field when they execute, not when they are queued, so replacing
        /// the context later also changes what already-queued events use.
        /// </summary>
        public void SetCommandContext(IFullContext context)
        {
            _commandContext = context;
        }

        public void SetConMgr(CoreAddin.AddinConnectionManager addConMgr)
        {
            _addConMgr = addConMgr;
        }



        /// <summary>
        /// Scans every AqwaModel container and returns the first one whose entity's ModelHash
        /// equals _addConMgr._modelHash, together with that entity and hash. If none matches, all
        /// three outputs keep their initial values, and callers test ModelRef for null to detect
        /// this. Example: with containers whose hashes are A and B and a manager hash of B, the
        /// second container is returned.
        /// </summary>
        private void GetModelHashandRef(out DataContainerReference dcr, out string Hash, out DataReference ModelRef)
        {
            dcr = null;
            ModelRef = null;
            Hash = "";

            // One helper serves the whole scan; GetEntity resolves the AqwaModel entity inside
            // each container.
            var dsHelper = new DataSourceHelper(_commandContext);
            foreach (var drC in _commandContext.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {

                var foundModelRef = dsHelper.GetEntity (drC, "AqwaModel");
                string foundHash = DataModelHelper.GetProperty<string>(_commandContext, foundModelRef, "ModelHash");
                if (foundHash == _addConMgr._modelHash)
                {
                    ModelRef = foundModelRef;
                    Hash = foundHash;
                    dcr = drC;
                    // Stops at the first match, so any later container with an equal hash is never
                    // considered.
                    break;
                }
            }
        }

        /// <summary>
        /// Same scan as GetModelHashandRef, but matches the hash passed in and returns only the
        /// entity. ModelRef stays null when no container matches.
        /// </summary>
        private void GetModelReffromHash(String Hash, out DataReference ModelRef)
        {
            ModelRef = null;

            var dsHelper = new DataSourceHelper(_commandContext);
            foreach (var drC in _commandContext.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {

                var foundModelRef = dsHelper.GetEntity(drC, "AqwaModel");
                string foundHash = DataModelHelper.GetProperty<string>(_commandContext, foundModelRef, "ModelHash");
                if (Hash == foundHash)
                {
                    ModelRef = foundModelRef;
                    break;
                }
            }
        }

        /// <summary>
        /// The CallOccurring flag comes from the manager's helper and is read on the callback
        /// thread at dispatch time, not when the event runs.
        /// </summary>
        private bool IsCallOccurring()
        {
            return _addConMgr._melvirenHelper.CallOccurring;
        }

        /// <summary>
        /// The model lookup runs synchronously on the callback thread. If no model matches the
        /// manager hash, the callback is dropped without queuing anything.
        /// </summary>
        public void OnCreateParameter(System.Object sender, System.EventArgs args)
        {

            DataReference foundModelRef = null;
            String cHash = "";
            DataContainerReference dcr = null;

            GetModelHashandRef(out dcr, out cHash, out foundModelRef);

            if (foundModelRef == null)
            {
                return;
            }

            // foundModelRef is captured, so the queued event works on the model found at callback
            // time even if the manager hash changes before the event runs.
            var fevh = new RemotingEvent(() =>
            {
                CreateParameterArgs CR = args as CreateParameterArgs;

                Melmedex.AQWA.Commands.HelperClasses.ParameterHelper.DoCreateParameter(_commandContext, CR, foundModelRef);
            });

            // We decide whether events for parameter definitions have to be fired syncroneously or asyncroneously in caller
            RemotingEventHelper.FrameworkAutoEvent(IsCallOccurring(), fevh);
        }

        /// <summary>
        /// Unlike the create and remove handlers, this one is always queued asynchronously,
        /// whatever IsCallOccurring would report.
        /// </summary>
        public void OnOutputParameterChanged(System.Object sender, System.EventArgs args)
        {

            DataReference foundModelRef = null;
            String cHash = "";
            DataContainerReference dcref = null;

            GetModelHashandRef(out dcref, out cHash, out foundModelRef);

            if (foundModelRef == null)
            {
                return;
            }

            RemotingEventHelper.FrameworkAsynchronousEvent(new RemotingEvent(() =>
            {
                CreateParameterArgs Cp = args as CreateParameterArgs;
                // A null unit becomes an empty string before the output parameter is set, so the
                // command receives a non-null unit.
                if (string.IsNullOrEmpty(Cp.Unit)) Cp.Unit = string.Empty;
                Melmedex.AQWA.Commands.Parameters.SetOutputParameter.InvokeAndWait(_commandContext, Cp.id, Cp.Value, Cp.Unit, foundModelRef);

                // Outputs are signalled only while a design point is active; with no active design
                // point, the value is stored but no signal is sent.
                DataReference currentActiveDP = Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(_commandContext);
                if (currentActiveDP != null)
                {
                    // SignalOutputsGenerated runs under a write lock on the model's container,
                    // found by the same lookup as the entity.
                    using (_commandContext.ContainerWriteLock(dcref))
                    {
                        _commandContext.Project.SignalOutputsGenerated(dcref);
                    }
                }
            }));
        }


        /// <summary>
        /// The lookup runs before dispatch; the queued event removes the parameter with the given
        /// id from the model found here.
        /// </summary>
        public void OnRemoveParameter(System.Object sender, System.EventArgs args)
        {

            DataReference foundModelRef = null;
            String cHash = "";
            DataContainerReference dcref = null;

            GetModelHashandRef(out dcref, out cHash, out foundModelRef);
            if (foundModelRef == null)
            {
                return;
            }

            var fevh = new RemotingEvent(() =>
            {
                CreateParameterArgs Cp = args as CreateParameterArgs;
                RemoveParameterInvoker.InvokeAndWait(_commandContext, Cp.id, foundModelRef, null);
            });

            // We decide whether events for parameter definitions have to be fired syncroneously or asyncroneously in caller
            RemotingEventHelper.FrameworkAutoEvent(IsCallOccurring(), fevh);
        }

        /// <summary>
        /// Only the id and value are forwarded; any unit carried in the args is not passed to
        /// SetCADParameterInvoker.
        /// </summary>
        public void OnCADParameterValueChanged(System.Object sender, System.EventArgs args)
        {

            DataReference foundModelRef = null;
            String cHash = "";
            DataContainerReference dcref = null;

            GetModelHashandRef(out dcref, out cHash, out foundModelRef);
            if (foundModelRef == null)
            {
                return;
            }

            var fevh = new RemotingEvent(() =>
            {
                CreateParameterArgs CR = args as CreateParameterArgs;
                Melmedex.AQWA.Commands.Parameters.SetCADParameterInvoker.InvokeAndWait(_commandContext, CR.id, CR.Value, foundModelRef);
            });

            // We decide whether events for parameter definitions have to be fired syncroneously or asyncroneously in caller
            RemotingEventHelper.FrameworkAutoEvent(IsCallOccurring(), fevh);
        }

        /// <summary>
        /// All of the work, including the model lookup, runs inside one asynchronous event. The
        /// sequence is: back up the project, save stable hashes downstream, re-point the main and
        /// mesh file references, then hand an ExitCommand for the container to the shared add-in
        /// context.
        /// </summary>
        public void onCloseAqwawb()
        {

            var fevh = new RemotingEvent(() =>
            {
                var dsHelper = new DataSourceHelper(_commandContext);
                DataReference foundModelRef = null;
                String foundModelHash = "";
                DataContainerReference dcref = null;

                GetModelHashandRef(out dcref, out foundModelHash, out foundModelRef);
                if (foundModelRef == null)
                {
                    return;
                }

                // The backup runs before the file paths are read and the references updated.
                BackupAQWAProjectInvoker.InvokeAndWait(_commandContext, foundModelRef.Container);

                String FullFileName = CoreAddin.GetAQWAFilePath(_commandContext, foundModelRef.Container, null);
                String FullFileNameMesh = CoreAddin.GetAQWAMeshFilePath(_commandContext, foundModelRef.Container, null);

                // Save changes in containers down the pipeline
                CoreAddin.SaveStableHashForAllDownStreamContainers(_commandContext, foundModelRef.Container);


                // Point the file to the new file (careful with deletion of files!)
                // Get a reference to the file in use currently
                DataReference PreviousHydRef = null;
                // The registered main file currently attached to the model, or null if none has
                // been registered yet.
                PreviousHydRef = DataModelHelper.GetProperty<DataReference>(_commandContext, foundModelRef, "FileReference");

                // If Different then save
                bool changedFile = true;
                // Trace: with no previous reference, changedFile stays true and both files are
                // registered. If the previous location equals FullFileName, changedFile becomes
                // false and nothing is re-registered. Otherwise the old file is unregistered and
                // the new one registered.
                if (PreviousHydRef != null)
                {
                    String PreviousFileLocation = DataModelHelper.GetProperty<String>(_commandContext, PreviousHydRef, "Location");
                    // String.CompareTo uses a culture-sensitive comparison; a result of 0 is the
                    // only case treated as the same file.
                    if (PreviousFileLocation.CompareTo(FullFileName) == 0)
                    {
                        changedFile = false;
                    }
                    else
                    {
                        Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(_commandContext, PreviousHydRef, true, false);
                    }
                }

                // If its null then its a new file
                if (PreviousHydRef == null || changedFile)
                {
                    // The new file is registered, attached to the model's container and stored on
                    // the model, and AQDBDatabaseFilesWritten is set, only on this branch.
                    var FR = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(_commandContext, FullFileName, null);
                    Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(_commandContext, FR, dcref);
                    DataModelHelper.SetProperty<DataReference>(_commandContext, foundModelRef, "FileReference", FR);
                    DataModelHelper.SetProperty<bool>(_commandContext, foundModelRef, "AQDBDatabaseFilesWritten", true);

                }
                // The mesh reference reuses the main-file decision. With an unchanged main file
                // and an existing mesh reference, nothing happens. With an unchanged main file and
                // no mesh reference, only the mesh is registered.
                PreviousHydRef = DataModelHelper.GetProperty<DataReference>(_commandContext, foundModelRef, "FileReferenceMesh");
                if ((PreviousHydRef != null))
                {
                    if (changedFile)
                    {
                        Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(_commandContext, PreviousHydRef, true, false);
                    }
                }

                // If its null then its a new file
                if ((PreviousHydRef == null) || changedFile)
                {
                    var FR = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(_commandContext, FullFileNameMesh, null);
                    Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(_commandContext, FR, dcref);
                    DataModelHelper.SetProperty<DataReference>(_commandContext, foundModelRef, "FileReferenceMesh", FR);
                }

                // The exit command targets the model container found by the lookup.
                var command = new ExitCommand()
                    {
                        Container = dcref
                    };

                // The command goes to PretendToInvoke on CoreAddin.Context, not through
                // _commandContext.
                CoreAddin.Context.PretendToInvoke(command);

                return;
            });


            RemotingEventHelper.FrameworkAsynchronousEvent(fevh);


        }

        /// <summary>
        /// Accepts the callback and does nothing.
        /// </summary>
        public void onRaiseProjectWindow()
        {
        }

        /// <summary>
        /// Progress is forwarded only when _isProgressStarted is set and the reported hash equals
        /// the manager's current hash. The model is then looked up again by that hash and passed to
        /// UpdateProgression.
        /// </summary>
        public void onProgression(double percentage, string TitleMain, String TitleSub, String foundModelHash)
        {

            var fevh = new RemotingEvent(() =>
            {
                if (_isProgressStarted == true)
                {
                    DataReference foundModelRef = null;
                    if (foundModelHash == _addConMgr._modelHash)
                    {
                        GetModelReffromHash(foundModelHash, out foundModelRef);

                        AQWACommand.UpdateProgression (_commandContext, foundModelRef, percentage, TitleMain, TitleSub);
                    }
                }
                // The flag is cleared even when the hash did not match. Example: 100.0 with a
                // matching hash updates the progression to 100 and then clears the flag, so later
                // progress reports are ignored until onProgress runs again.
                if (percentage >= 100.0)
                {
                    _isProgressStarted = false;
                }
            }
            );

            RemotingEventHelper.FrameworkAsynchronousEvent(fevh);
        }

        /// <summary>
        /// The model hash is returned to the caller synchronously through the out parameter, while
        /// attaching the progression and setting _isProgressStarted happen later in the queued
        /// event.
        /// </summary>
        public void onProgress(String Title, out String foundModelHash)
        {

            foundModelHash = "";
            DataReference foundModelRef = null;

            // The lambda captures the local foundModelRef as a variable, so it sees the value
            // assigned by the lookup below, which runs before the event is queued.
            var fevh = new RemotingEvent(() =>
            {
                AQWACommand.AttachProgression(CoreAddin.Context, foundModelRef, Title);
                _isProgressStarted = true;
            });

            try
            {
                DataContainerReference dcref = null;
                GetModelHashandRef(out dcref, out foundModelHash, out foundModelRef);
                if (foundModelRef == null)
                {
                    return;
                }
                // The event is queued only after a model was found; otherwise the method returns
                // with the hash left at its initial value and nothing is attached.
                RemotingEventHelper.FrameworkAsynchronousEvent(fevh);

            }
            catch (Exception)
            {
                // A failed lookup or dispatch clears the progress flag, and the exception is then
                // rethrown to the caller.
                _isProgressStarted = false;
                throw;
            }
          }

        /// <summary>
        /// Runs entirely in an asynchronous event. The message is labelled with the ResultType of
        /// the AqwaSetup container in the same system as the current model, and the whole message
        /// is dropped when no model matches.
        /// </summary>
        public void onMessage(String Message, int mtype)
        {

            var fevh = new RemotingEvent(() =>
            {
                DataReference foundModelRef = null;
                String cHash = "";
                DataContainerReference dc = null;

                GetModelHashandRef(out dc, out cHash, out foundModelRef);

                if (foundModelRef != null)
                {
                    // We need to appropriately label the message with the result type of the setup

                    var dsHelper = new DataSourceHelper(_commandContext);
                    DataReference SysRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(_commandContext, foundModelRef.Container);

                    DataContainerReference setUpDR = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", _commandContext, SysRef);
                    DataReference setupEntity = dsHelper.GetEntity(setUpDR, "AqwaSetup");

                    // Default label, used when the system has no AqwaSetup entity.
                    String ResultType = "AQWA";

                    if (setupEntity != null)
                    {
                        ResultType = DataModelHelper.GetProperty<String>(_commandContext, setupEntity, "ResultType");
                    }


                    MessageType MType = new MessageType();

                    // Type 3 goes to ErrorHelper with ResultType placed directly before the text,
                    // and returns before any standard message is built. Any other value is cast to
                    // MessageType as it is.
                    if (mtype.Equals(3))
                    { ErrorHelper.PublishErrorMessage(ResultType + Message); return; }
                    else
                        MType = (MessageType)mtype;

                    // Example: ResultType "AQWA" and Message "done" give the text "AQWA done",
                    // with ResultType also used as the category and source arguments.
                    var message = new StandardMessageEvent(MType, "onMessage", ResultType, ResultType + " " + Message, ResultType);
                    EventManager.FrameworkInstance.PublishAndWait(message);
                }
            });


            RemotingEventHelper.FrameworkAsynchronousEvent(fevh);
        }

        /// <summary>
        /// Finds an AqwaSetup container with the given stable hash, collects its system's AQWA
        /// model and geometry components, and asynchronously copies the system with those
        /// components. Either lookup returning null ends the event quietly.
        /// </summary>
        public void onDuplicate(String hash)
        {
            var fevh = new RemotingEvent(() =>
            {

                string TypeFilter = "Melmedex.AQWA.CoreAddin:AqwaSetup";
                // Find a suitable container with this stable hash
                DataContainerReference dcSetup = ContainerHelper.GetAnyDataContainerOfTypeStableHash(_commandContext, hash, TypeFilter);
                if (dcSetup == null)
                {
                    return;
                }

                // Should be no need to lock it ...

                DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(_commandContext, dcSetup);
                if (systemRef == null)
                {
                    return;
                }

                // Only the components added below are passed to CopySystemCommand.
                List<DataReference> components = new List<DataReference>();
                components.Clear();

                var dsHelper = new DataSourceHelper(_commandContext);
                List<DataReference> alldcs = DataModelHelper.GetProperty<List<DataReference>>(_commandContext, systemRef, "Components");
                foreach (DataReference dr in alldcs)
                {
                    DataContainerReference dcReference = (DataContainerReference)
                        DataModelHelper.GetProperty<DataContainerReference>(_commandContext, dr, "DataContainer");
                    String ContainerType = _commandContext.Project.GetContainerType(dcReference);

                    // A component is kept only if its data container is one of these three types;
                    // all other components are left out of the copy.
                    if ((ContainerType == "Melmedex.AQWA.CoreAddin:AqwaModel")
                     || (ContainerType == "Melmedex.Simulation.DataModel.Addin:Geometry")
                     || (ContainerType == "Melmedex.DesignModeler.Core.Addin:Geometry"))
                    {
                        components.Add(dr);
                    }

                }

                DataReference Insertbeforesys = systemRef;
                // systemRef is passed both as the source system and as the insertion reference,
                // with the default PositionType.
                CopySystemCommand.InvokeAsync(_commandContext, systemRef, components, default(PositionType), Insertbeforesys);
            });


            RemotingEventHelper.FrameworkAsynchronousEvent(fevh);

        }


        /// <summary>
        /// The export is queued only after a model matches the manager hash.
        /// </summary>
        public void onExportGeometry(String FileName)
        {

            var fevh = new RemotingEvent(() =>
            {

                DataReference foundModelRef = null;
                String cHash = "";
                DataContainerReference dcref = null;

                GetModelHashandRef(out dcref, out cHash, out foundModelRef);

                if (foundModelRef == null)
                {
                    return;
                }
                // Names of two characters or fewer are ignored, so "ab" is skipped while "a.x" is
                // exported.
                if (FileName.Length > 2)
                {
                    ExportGeometryCallBack.InvokeAsync(_commandContext, foundModelRef, FileName);
                }
            });


            RemotingEventHelper.FrameworkAsynchronousEvent(fevh);
        }

        /// <summary>
        /// Maps the type argument to the container whose state changes: 0 for the model, 1 for the
        /// setup, 2 for the solution and 3 for the results found through the solution's system.
        /// </summary>
        public void onStateChange(int stateValue, int type, String hash)
        {

            bool process = true;

            // The ignore flag is read under CoreAddin's lock, but only once at callback time;
            // events already queued still run after the flag is set.
            lock (CoreAddin._stateEventFlagLock)
            {
                process = !CoreAddin._ignoreStateEvents;
            }
            if (process)
            {

                var fevh = new RemotingEvent(() =>
                {

                    DataReference foundModelRef = null;
                    String foundHash = "";
                    DataContainerReference dcref = null;

                    GetModelHashandRef(out dcref, out foundHash, out foundModelRef);
                    if (foundModelRef == null)
                    {
                        return;
                    }

                    // stateValue is cast to State without a range check.
                    State ModelState = (State)stateValue;

                    int lastRefChange = DataModelHelper.GetProperty<int>(_commandContext, foundModelRef, "RefreshChanges");
                    if (lastRefChange == -1)
                    { return; }    // this is only set when everything is read from the database and is consistent

                    String TypeFilter = "";
                    DataContainerReference dc;

                    // Each case finds the target container by the stable hash passed in, not by
                    // the model found above; that model is used only for the RefreshChanges check
                    // and the type 2 backup.
                    switch (type)
                    {
                        case 0:     // AQWA Model
                            TypeFilter = "Melmedex.AQWA.CoreAddin:AqwaModel";
                            dc = ContainerHelper.GetAnyDataContainerOfTypeStableHash(_commandContext, hash, TypeFilter);
                            // For types 0 to 2, BlockStateEvents is read inside the queued event,
                            // so it takes effect even for events queued before it was set.
                            if ((dc != null) && !_addConMgr.BlockStateEvents)
                            {
                                StateHelper.SetModelState(_commandContext, ModelState, dc);
                            }
                            break;
                        case 1:
                            TypeFilter = "Melmedex.AQWA.CoreAddin:AqwaSetup";
                            dc = ContainerHelper.GetAnyDataContainerOfTypeStableHash(_commandContext, hash, TypeFilter);
                            if ((dc != null) && !_addConMgr.BlockStateEvents)
                            {
                                StateHelper.SetSetupState(_commandContext, ModelState, dc);
                            }
                            break;
                        case 2:

                            if (stateValue == 4) // hard coded - if its a design point save project file
                            {
                                BackupAQWAProjectInvoker.InvokeAndWait(_commandContext, foundModelRef.Container);
                            }

                            TypeFilter = "Melmedex.AQWA.CoreAddin:AqwaSolution";
                            dc = ContainerHelper.GetAnyDataContainerOfTypeStableHash(_commandContext, hash, TypeFilter);
                            if ((dc != null) && !_addConMgr.BlockStateEvents)
                            {
                                StateHelper.SetSolutionState(_commandContext, ModelState, dc);
                            }
                            break;
                        case 3:
                            TypeFilter = "Melmedex.AQWA.CoreAddin:AqwaSolution";
                            dc = ContainerHelper.GetAnyDataContainerOfTypeStableHash(_commandContext, hash, TypeFilter); // Should be the solution ...
                            // The results branch does not consult BlockStateEvents; it goes from
                            // the solution to its system and sets the state on that system's
                            // AqwaResults container.
                            if (dc != null)
                            {
                                var SysRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(_commandContext, dc);
                                var DcResult = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaResults", _commandContext, SysRef);
                                StateHelper.SetResultState(_commandContext, ModelState, DcResult);
                            }
                            break;
                        default:
                            // This exception is thrown inside the queued event, not back to the
                            // remote caller.
                            throw new InvalidOperationException("Unknown Option for the StateChange command");
                    }
                });


                RemotingEventHelper.FrameworkAsynchronousEvent(fevh);
            }
        }

        /// <summary>
        /// A negative saveAs marks the connection as about to die before the save callback is
        /// started; other values only start the save.
        /// </summary>
        public void onSaveProject(int saveAs)
        {

            var fevh = new RemotingEvent(() =>
            {
                if (saveAs < 0)
                {
                    _addConMgr.IsAboutToDie = true;
                }
                SaveCallBackInvoker.InvokeAsync(_commandContext, saveAs);
            });


            RemotingEventHelper.FrameworkAsynchronousEvent(fevh);
        }

        public void onReleaseAcleRequest()
        {
            var fevh = new RemotingEvent(() =>
            {
                // The manager's model hash is read when the event runs, not when the callback
                // arrives.
                AcleReleaseCallBackProjectInvoker.InvokeAsync(_commandContext, _addConMgr._modelHash);
            });


            RemotingEventHelper.FrameworkAsynchronousEvent(fevh);
        }

        /// <summary>
        /// Registers a user-supplied file once a model matches the manager hash; names of two
        /// characters or fewer are ignored, like onExportGeometry.
        /// </summary>
        public void onUserFile(String FileName)
        {

            var fevh = new RemotingEvent(() =>
            {
                DataReference foundModelRef = null;
                String foundModelHash = "";
                DataContainerReference dcref = null;

                GetModelHashandRef(out dcref, out foundModelHash, out foundModelRef);
                if (foundModelRef == null)
                {
                    return;
                }

                if (FileName.Length > 2)
                {
                    DataReference NewFileRef = null;
                    // The file is registered, but it is not associated with a container or stored
                    // on the model.
                    Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(_commandContext, FileName, null, NewFileRef);
                }
            });


            RemotingEventHelper.FrameworkAsynchronousEvent(fevh);

        }




        //************************************
        private bool _isProgressStarted = false;
        /// <summary>
        /// Set by both Dispose paths; nothing else in the class reads it besides the Dispose(bool)
        /// guard.
        /// </summary>
        private bool _disposed = false;
    }



}
