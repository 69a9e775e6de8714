/*
 * Drives design set calculation as a suspendable iterator. InitializeForCalculate prepares
 * counters and the design points to submit. CalculateDesignSetsSuspendable starts or resumes a
 * background design point update and yields Suspension objects while it polls, and
 * FinalizeCalculateTask ends the progress task. Handlers for design point updates, command
 * cancellation and project replacement all set the shared _resumeEvent to wake the iterator early,
 * and results arriving on other threads are passed through _newResult under a lock. Save and Load
 * persist the session, both design point lists and the retry count so a suspended calculation can
 * be resumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Persistence;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Events;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// The synchronous entry points inherited or declared here throw, so calculation goes through
    /// InitializeForCalculate, the suspendable sequence and FinalizeCalculateTask in that order.
    /// </summary>
    internal class CalculateDesignSetHelperSuspendable : CalculateDesignSetHelper
    {
        private const string MethodName = "CalculateDesignSetsSuspendable";

        public CalculateDesignSetHelperSuspendable(DataReference model)
            : base(model)
        {
            // A null session means no background command has reported one yet; OnDpUpdated relies
            // on this to decide which thread processes a result.
            BackgroundSession = null;
        }

        protected override void RunUpdateDesignPointsCommand(IProgressMonitor monitor)
        {
            throw new NotSupportedException();
        }

        #region Calculate DesignSets

        public void CalculateDesignSets(Melviren.ComponentSystem.IListCpp designSets)
        {
            throw new NotSupportedException();
        }

        public override void Dispose()
        {
            base.Dispose();

            // After Close, any Suspension still holding this handle can no longer wait on it, so
            // disposal belongs after the sequence has finished.
            _resumeEvent.Close();
        }

        /// <summary>
        /// The filter passes only project-replaced events; Receive then sets the replaced flag and
        /// wakes the waiting iterator.
        /// </summary>
        private class ProjectReplacedWatcher : IEventObserver, IEventFilter
        {
            private readonly CalculateDesignSetHelperSuspendable _updater;

            public ProjectReplacedWatcher(CalculateDesignSetHelperSuspendable updater)
            {
                _updater = updater;
            }

            #region IEventObserver Members

            public void Receive(IEvent eventInfo)
            {
                _updater.ProjectReplaced();
            }

            #endregion

            #region IEventFilter Members

            public bool IsMatch(IEvent eventInfo)
            {
                return ProjectReplaceEventFilter.MatchProjectReplaced(eventInfo, false, false);
            }

            #endregion
        }

        internal DataReference BackgroundSession { get; private set; }

        /// <summary>
        /// Returns false for a null list and throws when no ProgressHelper is set; otherwise it
        /// returns true only when at least one design point must be submitted.
        /// </summary>
        public bool InitializeForCalculate(IListCpp pList)
        {
            if (pList == null)
            {
                return false;
            }

            if (ProgressHelper == null)
            {
                throw new InvalidOperationException("ProgressHelper is not set.");
            }

            // The 100 units are split as 5 here, 90 for the update monitor in the iterator and 5
            // for the design set update in CleanUp.
            ProgressHelper.BeginTask(MethodName, String.Empty, 100);

            ModelDataObject modelData;
            // Only the bind needs the container write lock; the sheets are refreshed after the
            // lock is released.
            using (CommandContext.ContainerWriteLock(Model.Container))
            {
                modelData = CommandContext.Project.Bind<ModelDataObject>(Model);
            }
            modelData.RefreshSheets();

            DPStatus.Reset();
            DesignPointsToUpdate.Clear();
            DesignPointsToDelete.Clear();
            // Each new calculation gets the full retry budget; the iterator consumes it on failed
            // submissions.
            NumberOfRemainingRetries = MaxNumberOfRetries;
            // Cleared so the Update handler can capture the id of the action started for this
            // calculation.
            _actionId = null;

            //Open DS to update
            List<IDesignSet> dsToUpdate = CollectUnsolvedDesignSets(pList);
            if (dsToUpdate != null && dsToUpdate.Count > 0)
            {
                // One design point is expected per design set, so the set count is the design
                // point total.
                DPStatus.DesignPointsCount = dsToUpdate.Count;

                // Retrieve or create Design Points for all Design Sets to be updated
                ProgressHelper.OpenSubProgress("ReadAndCreateDesignPointsForDesignSets", String.Empty, 5);
                ReadAndCreateDesignPointsForDesignSets(dsToUpdate, true);
                ProgressHelper.CloseSubProgress();

                // If there is at least 1 reused Design Point, updates ModelData
                if (DesignPointsToUpdate.Count != DPStatus.DesignPointsCount)
                {
                    modelData.RefreshSheets();
                }
                CommandContext.EventManager.PublishAndWait(new DXModelUpdatedEvent(Model, "UpdateCellCommand"));

                //if there is some DesignPoint with some parameters missing because UADP have not completely solved/populated them, publish an event to show up a message
                PublishInformationalMessageForDesignPointsWithPartiallyUpdatedParameters();
            }
            return DesignPointsToUpdate.Count > 0;
        }

        #region suspendable interface related state

        /// <summary>
        /// Each pass of the outer loop is one submission attempt; a retry uses continue, which
        /// re-subscribes the handlers that CleanUp removed at the end of the previous pass.
        /// </summary>
        public IEnumerable<Suspension> CalculateDesignSetsSuspendable(bool resuming)
        {
            Output<DataReference> outputArg = null;
            Exception exceptionCaught = null;
            IProgressMonitor updDpMon = null;
            ProjectReplacedWatcher watcher = null;

            while (true)
            {
                // Opens the 90-unit sub progress for this attempt; CleanUp closes it.
                updDpMon = SetupUADPMonitor("CalculateDesignSetsSuspendableUADP", 90);

                DesignPointEventSource.GetEventSource().Update += CalculateDesignSetHelperSuspendable_Update;

                // Even if the callee was a KillProcessCommand, which made the CommandContext get cancelled again,
                // we want to active the below event handler to signal a RUADP kill and break the task out of the
                // resumeEvent wait. To that end, we just let the handler be invoked unconditionally.
                CommandContext.CommandCancellationStatusChanged += _commandContext_CommandCancellationStatusChanged;

                // Subscribe to any project replacements.
                watcher = new ProjectReplacedWatcher(this);
                // The same watcher acts as both filter and observer, so only project-replaced
                // events reach Receive.
                EventManager.FrameworkInstance.Subscribe(watcher, watcher);

                exceptionCaught = null;
                try
                {
                    // On resume the action id is read back from the persisted session, so
                    // completion events from that running action still match _actionId.
                    if (resuming)
                    {
                        using (CommandContext.ContainerWriteLock(BackgroundSession.Container))
                        {
                            _actionId = ActionId.FromSpec((ReadOnlyDictionary<string, Object>) BackgroundDesignPointUpdateSessionEntityReader.GetActionId(BackgroundSession, CommandContext.Project));
                        }
                        outputArg = ResumeBackgroundDesignPointUpdateCommand.InvokeAsync(CommandContext, BackgroundSession);
                    }
                    else
                    {
                        try
                        {
                            // Fresh submission path; a failure is recorded, traced and rethrown,
                            // and the finally block still runs CleanUp.
                            outputArg = UpdateDesignPoints(updDpMon);
                        }
                        catch (Exception ex)
                        {
                            exceptionCaught = ex;
                            Failures.Add(new UpdateFailure(String.Empty, ex, UpdateFailure.Types.GeneralFailure));
                            TraceWriter.WriteLine("%%%%%%%%%%%%%% " + ex.ToString());
                            throw;
                        }
                    }

                    try
                    {
                        // A null session here means the command ended before it could hand one
                        // back.
                        BackgroundSession = outputArg.GetOnceSet();
                    }
                    catch (Exception ex)
                    {
                        exceptionCaught = ex;
                        Failures.Add(new UpdateFailure(String.Empty, ex, UpdateFailure.Types.GeneralFailure));
                        TraceWriter.WriteLine("%%%%%%%%%%%%%% " + ex.ToString());
                        throw;
                    }

                    if (BackgroundSession == null)
                    {
                        // Waiting surfaces the command's failure; user-readable and command
                        // failures become debug entries and are not rethrown, so exceptionCaught
                        // stays null and post-processing still runs.
                        try
                        {
                            // If the session isn't available, command ended before returning.
                            outputArg.Wait();
                        }
                        catch (UserReadableFailureException ex)
                        {
                            Failures.Add(new UpdateFailure(String.Empty, ex, UpdateFailure.Types.DebugFailure));
                            TraceWriter.WriteLine("%%%%%%%%%%%%%% " + ex.ToString());
                        }
                        catch (CommandFailedException ex)
                        {
                            Failures.Add(new UpdateFailure(String.Empty, ex.InnerException, UpdateFailure.Types.DebugFailure));
                            TraceWriter.WriteLine("%%%%%%%%%%%%%% " + ex.ToString());
                        }
                    }
                    else
                    {
                        try
                        {
                            // Only fresh runs wait for the command to suspend or complete before
                            // the model update is published; a resumed command is already running
                            // in the background.
                            if (!resuming) outputArg.WaitForSuspendOrComplete();
                            CommandContext.EventManager.PublishAndWait(new DXModelUpdatedEvent(Model, "UpdateCellCommand"));
                            //The Progressmonitor needs to be set to Cancellable/Interruptible as it should be sensitive to Cancel/Interrupt events received during the polling state and forward them to the UADP.
                            IProgressMonitor mon = updDpMon;
                            // Walks up the monitor chain marking each level as long-running
                            // cancellable and interruptible, stopping at the UpdateCellCommand
                            // monitor or at the root.
                            while (mon != null)
                            {
                                mon.IsLongRunningCancel = true;
                                mon.IsLongRunningInterrupt = true;
                                if (mon.TaskName == "UpdateCellCommand")
                                {
                                    break;
                                }
                                else
                                {
                                    mon = mon.Parent; // UDP could have been launched by DP optimization which will be "parent".
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            exceptionCaught = ex;
                            Failures.Add(new UpdateFailure(String.Empty, ex, UpdateFailure.Types.GeneralFailure));
                            TraceWriter.WriteLine("%%%%%%%%%%%%%% " + ex.ToString());
                            throw;
                        }

                        // Polls every 45 seconds by default; cancellation, termination or a null
                        // design point signal lowers it to 5 seconds.
                        _pollInterval = 45000;

                        while (true)
                        {
                            if (CommandContext.CancellationStatus == CommandCancellationStatus.CancelRequested || CommandContext.CancellationStatus == CommandCancellationStatus.Terminating)
                            {
                                _pollInterval = 5000;
                            }

                            // Completion is read before pending results are handled, so when it is
                            // true the loop still processes one last pending result before
                            // leaving.
                            bool completed = outputArg.IsCompleted;
                            try
                            {
                                // If a new result was received while we were in the callback, process it without waiting for the next signal.
                                if (_newResult != null)
                                {
                                    // ProcessDesignPoints clears _newResult when it is the same
                                    // list, so a result is not processed twice.
                                    ProcessDesignPoints(CommandContext, _newResult);
                                }
                            }
                            catch (Exception ex)
                            {
                                exceptionCaught = ex;
                                Failures.Add(new UpdateFailure(String.Empty, ex, UpdateFailure.Types.GeneralFailure));
                                TraceWriter.WriteLine("%%%%%%%%%%%%%% " + ex.ToString());
                                throw;
                            }

                            if (!completed)
                            {
                                // Hands the resume event and the poll interval to the caller; on
                                // resumption the event is reset so only a later signal counts.
                                yield return new Suspension(_resumeEvent, _pollInterval);
                                _resumeEvent.Reset();
                                if (ProjectHasBeenReplaced())
                                {
                                    // Ending the sequence here still runs the finally block, and
                                    // CleanUp then takes its project-replaced branch.
                                    yield break;
                                }
                                continue;
                            }
                            break;
                        }
                    }
                }
                finally
                {
                    // Runs on every exit from the try block: normal completion, rethrown
                    // exception, or the iterator ending early.
                    CleanUp(watcher, exceptionCaught);
                }

                // Post-processing is skipped after an exception or a project replacement.
                if (exceptionCaught == null && !ProjectHasBeenReplaced())
                {
                    if (ProgressHelper.CancelledOrInterrupted)
                    {
                        ProgressHelper.ForceCancellation();
                    }

                    // Retries only when not cancelled, some submitted points failed, retries
                    // remain and CleanAndSleep returns false. The post-decrement means a budget of
                    // 3 allows three retries (checked at 3, 2, 1), and the budget is only consumed
                    // when failures exist.
                    if (!ProgressHelper.CancelledOrInterrupted && DPStatus.FailedSubmittedCount > 0 && NumberOfRemainingRetries-- > 0 && !CleanAndSleep())
                    {
                        // A retry always submits afresh rather than resuming the old session.
                        resuming = false;
                        continue;
                    }

                    try
                    {
                        // Deletion errors are traced rather than rethrown so the final model
                        // update still runs.
                        DeleteAllCreatedDesignPoints();
                    }
                    catch (Exception ex)
                    {
                        //we don't want to leave this method, but we want to signal the user: eg. permission issue on the ds file destination
                        TraceWriter.WriteLine("Pb in CalculateDesignSets when deleting DPs : " + ex.ToString());
                    }

                    //Reflect the fact that such CurrentDesignPoints are now the base DesignPoints of their associated DesignSets
                    //So, set the DPs json files to locked and update the DS json files.
                    CommandContext.EventManager.PublishAndWait(new DXModelUpdatedEvent(Model, "UpdateCellCommand"));
                }
                // Leaves after a single pass unless the retry branch continued above.
                break;
            }
        }

        public void FinalizeCalculateTask()
        {
            // When the project has been replaced the progress task is left without an EndTask
            // call.
            if (!ProjectHasBeenReplaced())
            {
                ProgressHelper.EndTask(MethodName, null);
            }
        }

        /// <summary>
        /// Removes all three subscriptions first. If the project was replaced, it only notifies
        /// UpdateMonitor. Otherwise it closes the update sub progress, disposes a completed session
        /// and, when no exception occurred, refreshes the design sets and saves the cache.
        /// </summary>
        private void CleanUp(ProjectReplacedWatcher watcher, Exception exceptionCaught)
        {
            CommandContext.CommandCancellationStatusChanged -= _commandContext_CommandCancellationStatusChanged;
            DesignPointEventSource.GetEventSource().Update -= CalculateDesignSetHelperSuspendable_Update;
            EventManager.FrameworkInstance.Unsubscribe(watcher);

            if (ProjectHasBeenReplaced())
            {
                Singleton<UpdateMonitor>.Instance.ProjectHasBeenReplaced();
            }
            else
            {
                ProgressHelper.CloseSubProgress();
                if (BackgroundSession != null)
                {
                    var session = CommandContext.Project.Bind<IBackgroundDesignPointUpdate>(BackgroundSession);
                    // Destroys the session if it is complete or if it wasn't able to do a resume cleanup
                    session.DisposeIfComplete(CommandContext);
                }
                if (exceptionCaught == null)
                {
                    // Update DS's DPs references even if the process was canceled
                    ProgressHelper.OpenSubProgress("UpdateDesignSet", String.Empty, 5);
                    // E.g. 10 design points with 3 reused up-to-date ones gives 7 counted as
                    // submitted and up to date.
                    DPStatus.UpToDateSubmittedCount = DPStatus.DesignPointsCount - DPStatus.UpToDateReusedCount;
                    // The flag passed is true only when the run was neither cancelled nor
                    // interrupted and retries remain.
                    UpdateDesignSetsFromDesignPoints(!ProgressHelper.CancelledOrInterrupted && NumberOfRemainingRetries > 0);
                    Addin.SaveDesignSetCache(CommandContext);
                    ProgressHelper.CloseSubProgress();
                }
            }
        }

        /// <summary>
        /// Wakes the iterator on any cancellation status change, so the polling loop can react
        /// without waiting a full interval.
        /// </summary>
        private void _commandContext_CommandCancellationStatusChanged(object sender, CommandCancellationStatusChangedEventArgs e)
        {
            _resumeEvent.Set();
        }

        /// <summary>
        /// Manual reset: stays signalled until the iterator resets it after a resume, so a signal
        /// raised before the wait is not lost.
        /// </summary>
        private readonly ManualResetEvent _resumeEvent = new ManualResetEvent(false);
        private readonly object _hasNewResultLock = new object();
        /// <summary>
        /// Written by OnDpUpdated and read by the iterator, both under _hasNewResultLock.
        /// </summary>
        private List<DataReference> _newResult;
        /// <summary>
        /// Milliseconds handed to each Suspension; written from event handlers and the polling
        /// loop.
        /// </summary>
        private int _pollInterval = 45000;
        /// <summary>
        /// Identifies the background action whose completion and cancel events this helper follows.
        /// </summary>
        private ActionId _actionId;
        private void CalculateDesignSetHelperSuspendable_Update(object sender, UpdateEventArgs e)
        {
            // Processing captures an action id, Completing forwards that action's finished design
            // points, and the cancel states wake the iterator.
            switch (e.ActionState)
            {
                case ActionState.Processing:
                    // Captures the first action whose design point set covers every point to
                    // update; TrueForAll is true for an empty list, so then any processing action
                    // matches.
                    if (_actionId == null && DesignPointsToUpdate.TrueForAll(dp => e.DesignPointsToUpdate.Contains(dp))) // the action might not begin processing until later, but we might still receive completion events as individual DPs complete before later DPs start.
                    {
                        _actionId = e.ActionId;
                    }
                    break;
                case ActionState.Completing:
                    if (e.ActionId == _actionId)
                    {
                        OnDpUpdated(e.Context, e.DesignPointJustCompleted);
                    }
                    break;
                case ActionState.ProcessingCancelled:
                case ActionState.CompletingCancelled:
                    if (e.ActionId == _actionId)
                    {
                        _resumeEvent.Set();
                    }
                    break;
            }
        }

        private void OnDpUpdated(IProtectedContext context, DataReference dp)
        {
            TraceWriter.WriteLine("Got Signal DpUpdated for {0}.", dp == null ? "null" : dp.ToString());
            // With no session yet the command has already returned, so the result is processed
            // directly on the calling thread.
            if (BackgroundSession == null) // command completed (either normal or resumed)
            {
                ProcessDesignPoint(context, dp); // process in this thread
                return;
            }

            // Command not complete yet, so process in another thread.
            lock (_hasNewResultLock)
            {
                // A null design point carries no result; it only shortens the poll interval so
                // completion is noticed sooner.
                if (dp != null)
                {
                    // Stores a single-item list that the polling loop picks up through
                    // ProcessDesignPoints.
                    _newResult = new List<DataReference> { dp };
                }
                else
                {
                    _pollInterval = 5000;
                }
            }
            _resumeEvent.Set();
        }

        private void ProcessDesignPoint(IProtectedContext context, DataReference dp)
        {
            // Design points outside the update list are ignored.
            if (DesignPointsToUpdate.Contains(dp))
            {
                CollectData(context, dp);
                DSUtils.Context = context;
                IDesignSet ds;
                // Passing true saves the design point update state because a fresh result has
                // arrived.
                DSUtils.UpdateDesignSet(dp, true, out ds); // When a result is received and the DP is complete, this should go ahead and update the saved state.
                Addin.SaveDesignSetCache(context);

                context.EventManager.PublishAndWait(new DXDesignSetUpdatedEvent(Model, ds, "UpdateCellCommand"));
            }
        }

        /// <summary>
        /// A single-item list is processed as one design point. The update list itself, matched by
        /// reference, triggers a bulk design set refresh without saving persistence info. Any other
        /// list is ignored apart from clearing _newResult.
        /// </summary>
        private void ProcessDesignPoints(IProtectedContext context, IList<DataReference> dps)
        {
            DataReference dp;
            lock (_hasNewResultLock) // Result is not garanteed to contains only one design point
            {
                if (dps.Count == 1)
                {
                    dp = dps[0];
                    ProcessDesignPoint(context, dp);
                }
                else if (dps == DesignPointsToUpdate)
                {
                    DSUtils.Context = context;
                    foreach (var designpoint in DesignPointsToUpdate)
                    {
                        DSUtils.UpdateDesignSet(designpoint, false); // At this point we have no new results, so we don't want to save the design point update persistence info.
                    }
                    Addin.SaveDesignSetCache(context);
                    context.EventManager.PublishAndWait(new DXModelUpdatedEvent(Model, "UpdateCellCommand"));
                }
                // Cleared only when it is the same list instance, so a result stored meanwhile by
                // another thread is kept.
                if (_newResult == dps)
                {
                    _newResult = null;
                }
            }
        }
        #endregion

        #region Suspend/Resume persistance

        internal void Save(IStorageObjectWriter storage, PersistenceContext context)
        {
            // All state goes into one sub object keyed by the model's persistent id.
            IStorageObjectWriter subStorage = storage.CreateSubObject(CalculateDesignSetHelperTag, context.Project.GetPersistentId(Model).ToString());

            // The session id is written only when a session exists, matching the null check in
            // Load.
            if (BackgroundSession != null)
            {
                subStorage.WriteString(BackgroundSessionTag, context.Project.GetPersistentId(BackgroundSession).ToString());
            }

            subStorage.WriteStringCollection(DesignPointsToUpdateTag, DesignPointsToUpdate.Select(designPoint => context.Project.GetPersistentId(designPoint).ToString()));
            subStorage.WriteStringCollection(DesignPointsToDeleteTag, DesignPointsToDelete.Select(designPoint => context.Project.GetPersistentId(designPoint).ToString()));
            DSUtils.Save(subStorage, context);
            subStorage.WriteInt32(NumberOfRemainingRetriesTag, NumberOfRemainingRetries);
        }

        /// <summary>
        /// Mirrors Save: rebuilds the session reference and both lists from persistent ids, then
        /// runs Setup before restoring the retry count and the DSUtils state.
        /// </summary>
        internal void Load(CalculateDesignSetHelperReader reader)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            if (reader.BackgroundSession != null)
            {
                BackgroundSession = context.Project.GetPersistedDataReference(new PersistentDataId(reader.BackgroundSession));
            }

            // The lists are replaced rather than cleared, so earlier references to them no longer
            // follow this helper's state.
            DesignPointsToUpdate = new List<DataReference>(reader.DesignPointsToUpdate.Count);
            foreach (var designPoint in reader.DesignPointsToUpdate)
            {
                DesignPointsToUpdate.Add(context.Project.GetPersistedDataReference(new PersistentDataId(designPoint)));
            }
            DesignPointsToDelete = new List<DataReference>(reader.DesignPointsToDelete.Count);
            foreach (var designPoint in reader.DesignPointsToDelete)
            {
                DesignPointsToDelete.Add(context.Project.GetPersistedDataReference(new PersistentDataId(designPoint)));
            }

            Setup(context);
            NumberOfRemainingRetries = reader.NumberOfRetries;
            DSUtils.Load(reader);
        }
        #endregion

        #region Project Replacement handling related state

        private readonly object _projectHasBeenReplacedLock = new object();
        /// <summary>
        /// The lock guards a flag that ProjectReplaced sets from the event thread while the
        /// iterator reads it.
        /// </summary>
        private bool ProjectHasBeenReplaced()
        {
            lock (_projectHasBeenReplacedLock)
            {
                return _projectHasBeenReplaced;
            }
        }

        private void ProjectReplaced()
        {
            lock (_projectHasBeenReplacedLock)
            {
                _projectHasBeenReplaced = true;
            }

            // Wakes the iterator so it sees the flag at once instead of after the poll interval.
            _resumeEvent.Set();
        }

        private bool _projectHasBeenReplaced;

        #endregion
        #endregion
    }
}
