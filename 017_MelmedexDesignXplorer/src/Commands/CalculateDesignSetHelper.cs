/*
 * Calculates design sets by turning each unsolved one into a design point, updating those design
 * points, copying the results back into the design sets, retrying failed updates, and finally
 * deleting the design points it created. Setup must run first: it reads the model's retry and
 * retention settings, binds or creates the status object, records the active design point and
 * builds DSUtils. A caller must also set ProgressHelper before CalculateDesignSets. The
 * design-point lists, Failures and DPStatus are shared by every step of a calculation, and each
 * calculation resets them. After a calculation, collected failures can be turned into a message
 * event or an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Melviren.ComponentSystem;
using Melviren.ComponentSystem.Interop;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.DesignXplorer.Commands.Apip;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Helper class used by several root commands to process IDesignSet
    /// </summary>
    internal abstract partial class CalculateDesignSetHelper : ICalculateDesignSetHelper, IDisposable
    {
        /// <summary>
        /// String keys. CalculateDesignSetHelperTag is the source name of the informational message
        /// about partially updated design points.
        /// </summary>
        internal const string CalculateDesignSetHelperTag = "CalculateDesignSetHelper";
        internal const string DesignPointsToUpdateTag = "design-points-to-update";
        internal const string DesignPointsToDeleteTag = "design-points-to-delete";
        internal const string BackgroundSessionTag = "backgroundsession";
        internal const string NumberOfRemainingRetriesTag = "number-of-remaining-retries";

        /// <summary>
        /// Reference to the model data object. Its Container is used for every lock, message event
        /// and container lookup.
        /// </summary>
        protected DataReference Model;
        /// <summary>
        /// Design points this helper created rather than reused. They are deleted at the end unless
        /// PreserveDesignPoints is set. A failed design point with no retries left is taken out of
        /// this list, so it stays in the project.
        /// </summary>
        protected List<DataReference> DesignPointsToDelete = new List<DataReference>();

        /// <summary>
        /// Design points to submit in the next update pass. While retries remain, successful ones
        /// are removed after each pass, so a retry resubmits only the failures.
        /// </summary>
        protected List<DataReference> DesignPointsToUpdate = new List<DataReference>();
        /// <summary>
        /// Failures from the current pass. CleanAndSleep clears them before each retry, so after
        /// the loop they describe only the last pass.
        /// </summary>
        protected List<UpdateFailure> Failures = new List<UpdateFailure>();

        /// <summary>
        /// Design point that was active when Setup ran. It is made active again before created
        /// points are deleted, and it is the reference for the parameter-importance query.
        /// </summary>
        private DataReference _referenceDP;
        /// <summary>
        /// Reset to MaxNumberOfRetries at the start of each calculation and post-decremented in the
        /// retry loop condition, so it can end at -1.
        /// </summary>
        protected int NumberOfRemainingRetries;
        protected int MaxNumberOfRetries;
        /// <summary>
        /// Retry delay in milliseconds. It is read only when MaxNumberOfRetries is positive and
        /// otherwise stays 0, which means retry immediately.
        /// </summary>
        private int _delayBetweenTwoRetries;
        /// <summary>
        /// Inverse of the model's PreserveDesignPoints property, set in Setup.
        /// </summary>
        private bool _deleteCreatedDPs = true;

        /// <summary>
        /// Subclasses run the update of DesignPointsToUpdate under the given monitor, which
        /// SetupUADPMonitor opened. It is called once per pass, and the caller closes the
        /// sub-progress afterwards.
        /// </summary>
        protected abstract void RunUpdateDesignPointsCommand(IProgressMonitor monitor);

        /// <summary>
        /// Counters for submitted, reused, up-to-date and failed design points, plus
        /// per-design-point failure messages. They are reset at the start of a calculation and
        /// before each retry.
        /// </summary>
        protected DesignPointsStatusDataObject DPStatus;
        /// <summary>
        /// Creates design points from design sets, copies results back and reports failures. It is
        /// null until Setup runs.
        /// </summary>
        protected DesignSetUtils DSUtils;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalculateDesignSetHelper"/> class.
        /// </summary>
        /// <param name="model">The <see cref="Model">ModelDataObject</see> model.</param>
        internal CalculateDesignSetHelper(DataReference model)
        {
            // Both are set later: CommandContext by Setup, and ProgressHelper by the caller before
            // CalculateDesignSets.
            this.CommandContext = null;
            this.ProgressHelper = null;
            this.Model = model;
        }

        /// <summary>
        /// Failures not tied to listed design points. They are reported only when there are no
        /// fatal failures.
        /// </summary>
        private bool HasGeneralFailures
        {
            get
            {
                return
                    this.Failures.Any(item => item.Type == UpdateFailure.Types.GeneralFailure);
            }
        }

        public bool HasFatalFailures
        {
            get
            {
                return
                    this.Failures.Any(item => item.Type == UpdateFailure.Types.FatalFailure);
            }
        }

        /// <summary>
        /// True when any failure carries a FailedDesignPointException flagged as interrupted.
        /// Failures with any other exception type are ignored here.
        /// </summary>
        public bool HasInterruptedFailures
        {
            get
            {
                return
                    this.Failures.Select(item => item.FailureException).OfType<FailedDesignPointException>().Any(ex => ex.IsInterrupted);
            }
        }

        protected internal ProgressHelper ProgressHelper { get; set; }
        /// <summary>
        /// Setup overwrites this with the query context cast to IFullContext, so a context of
        /// another type leaves it null.
        /// </summary>
        protected internal IFullContext CommandContext { protected get; set; }

        /// <summary>
        /// Set in Setup. When true, UpdateDesignPoints skips starting the local update timer.
        /// </summary>
        public bool UseRemote { get; private set; }

        /// <summary>
        /// Reads every model setting under one read lock so the values are consistent. It then
        /// fixes up the status object, records the active design point and builds DSUtils. It must
        /// run before any calculation or failure processing.
        /// </summary>
        public void Setup(IQueryContext context)
        {
            CommandContext = context as IFullContext;

            DataReference statusReference;
            bool linkToDesignPoints;
            bool retainDesignPoints;
            using (context.ContainerReadLock(Model.Container))
            {
                linkToDesignPoints = (bool)context.Project.GetProperty(Model, "ExportDesignPoints");
                retainDesignPoints = (bool)context.Project.GetProperty(Model, "RetainDesignPoints");
                // PreserveDesignPoints true means created design points are kept, so the delete
                // flag is its negation.
                _deleteCreatedDPs = !((bool)context.Project.GetProperty(Model, "PreserveDesignPoints"));
                statusReference = (DataReference)context.Project.GetProperty(Model, "DesignPointsStatus");

                // The delay is read only when retries are enabled. The Quantity is converted to
                // milliseconds, so for example 2 s becomes 2000.
                MaxNumberOfRetries = (int)context.Project.GetProperty(Model, "NumberOfRetries");
                if (MaxNumberOfRetries > 0)
                {
                    _delayBetweenTwoRetries = (int)((Quantity)context.Project.GetProperty(Model, "RetryDelay")).GetConvertedValue("ms");
                }
            }

            // Older models have no status object. One is created in the model's container and
            // stored back as a model property under a write lock, so later runs bind the stored
            // one instead.
            if (statusReference == null)
            {
                // Need to upgrade. Create a DesignPointsStatusDataObject and add it to the model properties.
                ModelContainer designXplorerSystem =
                        context.Project.GetContainerObject(Model.Container, "DesignXplorer_MagicKey") as ModelContainer;

                using (CommandContext.ContainerWriteLock(Model.Container))
                {
                    DPStatus = new DesignPointsStatusDataObject("DesignPointsStatus", designXplorerSystem, Model);
                    CommandContext.Project.SetProperty(Model, "DesignPointsStatus", DPStatus.GetDataReference());
                }
            }
            else
            {
                DPStatus = context.Project.TryBind<DesignPointsStatusDataObject>(statusReference);
            }

            // Captured before any design point is created, so DeleteAllCreatedDesignPoints can
            // make it active again afterwards.
            this._referenceDP = GetActiveDesignPointQuery.InvokeAndWait(context);

            this.UseRemote = BackgroundTaskDataObject.UseRemote(context);
            DSUtils = new DesignSetUtils(context, Model, _referenceDP, linkToDesignPoints, retainDesignPoints);
        }

        /// <summary>
        /// Failures of the given type, in the order they were added.
        /// </summary>
        IEnumerable<UpdateFailure> GetFailures(UpdateFailure.Types type)
        {
            return from item in this.Failures where item.Type == type select item;
        }

        int GetNumberOfFailures(UpdateFailure.Types type)
        {
            return (from item in this.Failures
                    where item.Type == type
                    select item).Count();
        }

        /// <summary>
        /// Builds an error event from the failures. Fatal failures win, and all of them are
        /// summarised together. Otherwise only the first general failure is shown. The result is
        /// null when there are neither, and non-fatal failures are never reported here.
        /// </summary>
        public IEvent ProcessFailuresAsMessage()
        {
            IEvent res = null;
            int numFatalFailures = GetNumberOfFailures(UpdateFailure.Types.FatalFailure);
            if (numFatalFailures > 0)
            {
                var message = BuildMessageAndDetailsFromFailures(numFatalFailures, UpdateFailure.Types.FatalFailure);

                res = EventBuilder.BuildStandardMessageEvent(
                    MessageType.Error,
                    typeof(UserReadableFailureException).ToString(),
                    "Message",
                    message.First,
                    message.Second,
                    Model.Container);
            }
            else if (HasGeneralFailures)
            {
                // Only the first general failure is reported. A user-readable exception supplies
                // its own message and details.
                var exception = GetFailures(UpdateFailure.Types.GeneralFailure).First().FailureException;
                var userReadableFailureException = exception as UserReadableFailureException;
                if (userReadableFailureException != null)
                {
                    res = EventBuilder.BuildStandardMessageEvent(
                        MessageType.Error,
                        typeof(UserReadableFailureException).ToString(),
                        "Message",
                        userReadableFailureException.Message,
                        userReadableFailureException.Details,
                        Model.Container);
                }
                else
                {
                    // Any other exception uses its Source as the title and its stack trace as the
                    // details.
                    res = EventBuilder.BuildStandardMessageEvent(
                            MessageType.Error,
                            typeof(UserReadableFailureException).ToString(),
                            exception.Source,
                            exception.Message,
                            exception.StackTrace,
                            Model.Container);
                }
            }

            return res;
        }

        /// <summary>
        /// Same summary as the fatal case, but over non-fatal failures; the local named
        /// numFatalFailures holds the non-fatal count. This overload also receives
        /// MessageType.Warning. The result is null when there are no non-fatal failures.
        /// </summary>
        public IEvent ProcessNonFatalFailuresAsMessage()
        {
            IEvent res = null;
            int numFatalFailures = GetNumberOfFailures(UpdateFailure.Types.NonFatalFailure);
            if (numFatalFailures > 0)
            {
                var message = BuildMessageAndDetailsFromFailures(numFatalFailures, UpdateFailure.Types.NonFatalFailure);

                res = EventBuilder.BuildStandardMessageEvent(
                    MessageType.Error,
                    typeof(UserReadableFailureException).ToString(),
                    "Message",
                    message.First,
                    message.Second,
                    MessageType.Warning,
                    Model.Container);
            }

            return res;
        }
        
        /// <summary>
        /// Exception counterpart of ProcessFailuresAsMessage, with the same precedence: fatal
        /// summary, then first general failure, otherwise null.
        /// </summary>
        public UserReadableFailureException ProcessFailuresAsException()
        {
            UserReadableFailureException res = null;
            int numFatalFailures = GetNumberOfFailures(UpdateFailure.Types.FatalFailure);
            if (numFatalFailures > 0)
            {
                var message = BuildMessageAndDetailsFromFailures(numFatalFailures, UpdateFailure.Types.FatalFailure);

                res = (new UserReadableFailureException(message.First)).
                    OverrideVisibility(MessageType.Error).
                    SetDetails(message.Second).
                    SetMessageType(MessageType.Error).SetIncludeCallStack(false);
            }
            else if (HasGeneralFailures)
            {
                var exception = GetFailures(UpdateFailure.Types.GeneralFailure).First().FailureException;
                var userReadableFailureException = exception as UserReadableFailureException;
                if (userReadableFailureException != null)
                {
                    // A user-readable general failure is returned unchanged, keeping its own
                    // settings.
                    res = userReadableFailureException;
                }
                else
                {
                    // Any other exception is wrapped with its message as text, the original as
                    // inner exception, and the call stack hidden.
                    res = (new UserReadableFailureException(exception.Message, exception)).
                        OverrideVisibility(MessageType.Error).SetMessageType(MessageType.Error).SetIncludeCallStack(false);
                }
            }

            return res;
        }

        /// <summary>
        /// Returns the user message first and the per-design-point details second. For example,
        /// three failures give "3 Design Points failed to update...", the guidance text, and three
        /// detail lines such as "- DP 2: &lt;message&gt;".
        /// </summary>
        Pair<string, string> BuildMessageAndDetailsFromFailures(int failuresCount, UpdateFailure.Types failureType)
        {
            // <message>
            StringBuilder sMessages = new StringBuilder();

            if (failuresCount == 1)
            {
                // FirstOrDefault guards the case where the count and the list disagree; the name
                // is then empty.
                UpdateFailure failure = this.GetFailures(failureType).FirstOrDefault();
                string failureName = (failure != null) ? failure.DesignPointName : string.Empty;
                sMessages.AppendLine(Message.Format("Design Point {0} failed to update and has been preserved in the project.", failureName));
            }
            else
            {
                sMessages.AppendLine(Message.Format("{0} Design Points failed to update and have been preserved in the project.",
                        failuresCount));
            }

            // The three-part guidance is given only when the parameter state supports interruption
            // and at least one failure was an interrupted one.
            if (this.DSUtils.SupportInterruptedParameterState && this.HasInterruptedFailures)
            {
                sMessages.AppendLine(
                    Message.Format("For the retained interrupted design points, set the design point as current and 'Continue Calculation' for the interrupted components."));

                sMessages.AppendLine(
                    Message.Format("For the non-retained interrupted design points, edit the Parameter Set cell and delete the design point."));

                sMessages.AppendLine(
                    Message.Format("For the other design points, from the Project Schematic, edit the Parameter Set cell to attempt a single Design Point update and review the detailed error messages."));
            }
            else
            {
                // Append rather than AppendLine, so this single guidance line has no trailing
                // newline.
                sMessages.Append(
                    Message.Format("From the Project Schematic, edit the Parameter Set cell to attempt a single Design Point update and review the detailed error messages."));
            }

            
            StringBuilder sDetails = new StringBuilder();
            // One line per failure of the requested type, in insertion order.
            foreach (var error in GetFailures(failureType))
            {
                sDetails.Append("- ");
                sDetails.Append(error.DesignPointName);
                sDetails.Append(": ");
                sDetails.AppendLine(error.FailureMessage);
            }
            // </message>

            return Pair.Make(sMessages.ToString(), sDetails.ToString());
        }

        /// <summary>
        /// False before Setup, because DSUtils is still null then.
        /// </summary>
        internal bool IsRunning(IDesignSet dset)
        {
            return DSUtils != null && DSUtils.IsInvolvedInUpdate(dset);
        }

        /// <summary>
        /// Builds an update command over DesignPointsToUpdate. ContinueSilently makes one failing
        /// design point not stop the others; failures are read back later by
        /// UpdateDesignSetsFromDesignPoints. It returns the asynchronous output without waiting.
        /// </summary>
        protected Output<DataReference> UpdateDesignPoints(IProgressMonitor monitor)
        {
            var cmd = UpdateAllDesignPointsCommand.Create().
                                    SetDesignPoints(DesignPointsToUpdate).
                                    SetErrorBehavior(UpdateErrorBehavior.ContinueSilently).
                                    SetCannotCompleteBehavior(UpdateErrorBehavior.ContinueSilently);

            if (DSUtils.SupportInterruptedParameterState)
            {
                // Also asks the command to re-update design points left in an interrupted state.
                cmd.SetReupdateInterrupted(true);
            }

            // APIP data collection
            if (CommandContext.ApipService.ShouldCollectData)
            {
                // Usage-data collection failures are only traced, so they never stop the update.
                try
                {
                    ModelDataObject model;
                    using (CommandContext.ContainerWriteLock(Model.Container))
                    {
                        model = CommandContext.Project.Bind<ModelDataObject>(Model);
                    }

                    string key =
                        DataKeys.BuildDesignXplorerKey(
                            new string[] { "Update", model.KeyTypeSpec(), Singleton<DataAccumulator>.Instance.GetModelID(model), "DesignPoints" });
                    // Counts the submitted design points under a key built from the model's type
                    // and ID.
                    Singleton<DataAccumulator>.Instance.IncrementCounter(key, DesignPointsToUpdate.Count);

                    if (!UseRemote)
                    {
                        // The timer starts only for local updates; with remote updates no timing
                        // is recorded here.
                        Singleton<DataAccumulator>.Instance.FirstClock("Workbench.Parameters.DesignPoint.Update.Time", DateTime.Now);
                    }
                }
                catch (Exception ex)
                {
                    TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", ex.Message);
                }
            }

            return cmd.InvokeAsync(monitor, CommandContext);
        }

        /// <summary>
        /// Records timing after a design point finishes. An up-to-date design point advances the
        /// clock with NextClock. A failed or already deleted one restarts it with FirstClock, so
        /// failed solves are not timed. It does nothing when collection is off or updates are
        /// remote.
        /// </summary>
        public static void CollectData(IProtectedContext context, DataReference dp)
        {
            if (context.ApipService.ShouldCollectData && !BackgroundTaskDataObject.UseRemote(context))
            {
                try
                {
                    bool successfulSolve = false;
                    if (dp.IsAlive)
                    {
                        ReadOnlyDictionary<string, object> properties = null;
                        using (context.ContainerReadLock(dp.Container))
                        {
                            properties = context.Project.GetProperties(dp);
                        }
                        // A dead reference skips the property read and counts as an unsuccessful
                        // solve.
                        successfulSolve = (DesignPointState)properties["StateOfParameters"] == DesignPointState.UpToDate;
                    }

                    if (successfulSolve)
                    {
                        Singleton<DataAccumulator>.Instance.NextClock("Workbench.Parameters.DesignPoint.Update.Time", DateTime.Now);
                    }
                    else
                    {
                        Singleton<DataAccumulator>.Instance.FirstClock("Workbench.Parameters.DesignPoint.Update.Time", DateTime.Now);
                    }
                }
                catch (Exception ex)
                {
                    TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Calculates a design set.
        /// </summary>
        /// <param name="pDesignSet">A pointer to the design set to be computed..</param>
        public void CalculateOneDesignSet(IDesignSet pDesignSet)
        {
            // Wraps the single design set in a one-element list so it follows the same path as a
            // batch.
            var list = new ListCpp<IDesignSet>();
            list.Add(pDesignSet);
            CalculateDesignSets(list.Component);
        }

        /// <summary>
        /// Calculates a Melmedex.DesignXplorer.Utils list of <see cref="IDesignSet"/> and/or <see cref="DesignSpace"/> .
        /// </summary>
        /// <param name="pList">A pointer to the list of <see cref="IDesignSet"/> or <see cref="DesignSpace"/> to be computed.</param>
        public void CalculateDesignSets(IListCpp pList)
        {
            // Null input is a no-op, before the progress check.
            if (pList == null)
            {
                return;
            }

            // Only ProgressHelper is checked here; CommandContext and DPStatus also come from
            // Setup.
            if (ProgressHelper == null)
            {
                throw new InvalidOperationException("ProgressHelper is not set.");
            }

            // The 100 progress units are split into 5 for creating design points, and 90 plus 5
            // for the update and copy-back of each pass.
            ProgressHelper.BeginTask("CalculateDesignSets", string.Empty, 100.0);

            ModelDataObject model;
            using (CommandContext.ContainerWriteLock(Model.Container))
            {
                model = CommandContext.Project.Bind<ModelDataObject>(Model);
            }
            // The model is bound under the write lock, but its sheets are refreshed after the lock
            // is released.
            model.RefreshSheets();

            // Counters, lists and the retry budget are reset so nothing carries over from an
            // earlier calculation.
            this.DPStatus.Reset();

            this.DesignPointsToUpdate.Clear();
            this.DesignPointsToDelete.Clear();


            this.NumberOfRemainingRetries = this.MaxNumberOfRetries;

            // Solved design sets are skipped. When nothing is unsolved, only the final
            // model-updated event and EndTask run.
            List<IDesignSet> designSets = CollectUnsolvedDesignSets(pList);

            if (designSets != null && designSets.Count > 0)
            {
                // DesignPointsCount is the number of unsolved design sets, including any that are
                // later found to be removed.
                this.DPStatus.DesignPointsCount = designSets.Count;

                this.ProgressHelper.OpenSubProgress("ReadAndCreateDesignPointsForDesignSets", string.Empty, 5);
                this.ReadAndCreateDesignPointsForDesignSets(designSets, false);
                this.ProgressHelper.CloseSubProgress();

                // The counts differ when design points came from pending tasks or design sets were
                // removed, so the sheets are refreshed again to show that.
                if (this.DesignPointsToUpdate.Count != this.DPStatus.DesignPointsCount)
                {
                    model.RefreshSheets();
                }

                // Activate the Workspace to reflect new IDS
                this.CommandContext.EventManager.PublishAndWait(new DXModelUpdatedEvent(Model, "UpdateCellCommand"));

                // If every design set was reused or removed, no update is run, but the cleanup
                // below still runs.
                if (this.DesignPointsToUpdate.Count > 0)
                {
                    this.PublishInformationalMessageForDesignPointsWithPartiallyUpdatedParameters();

                    IProgressMonitor upm;
                    // With MaxNumberOfRetries 2 and failures every time: pass 1 runs, then the
                    // condition sees 2 and leaves 1; pass 2 runs, then it sees 1 and leaves 0;
                    // pass 3 runs with hasRetries false, then it sees 0 and exits. That is three
                    // passes in all, unless CleanAndSleep reports a cancel.
                    do
                    {
                        upm = this.SetupUADPMonitor("CalculateDesignSetsUADP", 90);

                        this.RunUpdateDesignPointsCommand(upm);
                        this.ProgressHelper.CloseSubProgress();

                        this.ProgressHelper.OpenSubProgress("UpdateDesignSet", string.Empty, 5);
                        // Assumes every submitted design point succeeded.
                        // UpdateDesignSetsFromDesignPoints subtracts one for each failure.
                        this.DPStatus.UpToDateSubmittedCount = this.DPStatus.DesignPointsCount - this.DPStatus.UpToDateReusedCount;

                        // Update pDesignSet::OutputValueList and pDesignSet::StateOfParameters
                        this.UpdateDesignSetsFromDesignPoints((!this.ProgressHelper.CancelledOrInterrupted &&
                                this.NumberOfRemainingRetries > 0));

                        // The design-set cache is saved after every pass, so values from passes
                        // that succeeded are kept even if a later retry is cancelled.
                        Addin.SaveDesignSetCache(this.CommandContext);
                        this.ProgressHelper.CloseSubProgress();

                        // Stops when the user cancelled or nothing failed. Otherwise the loop
                        // condition spends a retry and calls CleanAndSleep.
                        if (this.ProgressHelper.CancelledOrInterrupted || this.DPStatus.FailedSubmittedCount == 0)
                        {
                            break;
                        }
                    } while (this.NumberOfRemainingRetries-- > 0 && !this.CleanAndSleep());
                }

                // A failure while deleting is only traced, so the final event and EndTask still
                // run.
                try
                {
                    this.DeleteAllCreatedDesignPoints();
                }
                catch (Exception e)
                {
                    TraceWriter.WriteLine("Pb in CalculateDesignSets when deleting DPs : " + e.ToString());
                }

                designSets.Clear();
            }

            // Published even when nothing was calculated, so views show the final design-set
            // state.
            this.CommandContext.EventManager.PublishAndWait(new DXModelUpdatedEvent(Model, "UpdateCellCommand"));

            this.ProgressHelper.EndTask("CalculateDesignSets", null);
        }

        /// <summary>
        /// Announces the retry, resets the counters and failures, then waits. It returns true only
        /// when the wait is cancelled, which ends the retry loop in CalculateDesignSets.
        /// </summary>
        public bool CleanAndSleep()
        {
            // Publish message
            string eventMessage;
            if (this._delayBetweenTwoRetries > 0)
            {
                // Converts milliseconds to seconds for the message; for example 1500 becomes 1.5
                // s.
                double delayInSec = _delayBetweenTwoRetries / 1000.0;
                eventMessage = Message.Format("{0} Design Point(s) failed to update. A new update is going to start after a delay of {1} s.", DPStatus.FailedSubmittedCount, delayInSec);
            }
            else
            {
                eventMessage = Message.Format("{0} Design Point(s) failed to update. A new update is going to start immediately.", DPStatus.FailedSubmittedCount);
            }

            IEvent res = EventBuilder.BuildStandardMessageEvent(MessageType.Information,
                                                                "Message",
                                                                "UpdateCellCommand",
                                                                eventMessage,
                                                                Model.Container);
            CommandContext.EventManager.PublishAndWait(res);

            this.ProgressHelper.UpdateTask("UpdateCellCommand", Message.Format("Waiting before next try ..."), 0);

            // Reset failure counters
            this.DPStatus.Reset();
            this.Failures.Clear();

            // Sleep
            if (_delayBetweenTwoRetries > 0)
            {
                TraceWriter.Write("Sleeping {0} ms ... ", _delayBetweenTwoRetries);
                DateTime startTime = DateTime.Now;
                // Waits in 100 ms steps and checks for cancel each time, so a cancel is seen
                // within about 100 ms instead of after the whole delay.
                while ((DateTime.Now - startTime).TotalMilliseconds < _delayBetweenTwoRetries)
                {
                    if (ProgressHelper.CancelledOrInterrupted)
                    {
                        TraceWriter.WriteLine("Cancelled");
                        return true;
                    }

                    Thread.Sleep(100);
                }
                TraceWriter.WriteLine("Timed out");
            }

            return false;
        }

        public IDXSettings InputParametersByImportance
        {
            // Maps each enabled input parameter ID to its rank, starting at 0 for the most
            // important. Any exception is only traced, and the settings filled so far are
            // returned, possibly empty.
            get
            {
                IDXSettings res = new DXSettings();
                try
                {
                    List<IParameterItf> enabledParameters = this.GetEnabledInputParametersByImportance();

                    var i = 0;
                    foreach (var p in enabledParameters)
                    {
                        res.put_Setting(p.ID, i);
                        i++;
                    }
                }
                catch (Exception e)
                {
                    TraceWriter.WriteLine("%%%%%%%%%%%%%% " + e.ToString());
                }

                return res;
            }
        }

        /// <summary>The design sets of the list that are not solved yet, in list order (an empty list for none).</summary>
        protected static List<IDesignSet> CollectUnsolvedDesignSets(IListCpp pList)
        {
            var unsolved = new List<IDesignSet>();
            if (pList != null)
            {
                foreach (IDesignSet designSet in pList)
                {
                    if (!designSet.IsSolved)
                    {
                        unsolved.Add(designSet);
                    }
                }
            }
            return unsolved;
        }

        /// <summary>
        /// Numbers UpdateOrder from 1. Unsolved design sets come first, sorted by their input
        /// values; the rest follow in list order. For example, with A solved and B, C unsolved
        /// where C sorts first, C gets 1, B gets 2 and A gets 3.
        /// </summary>
        public void OptimizeDesignSetsUpdateOrder(IListCpp pList)
        {
            if (pList == null)
            {
                return;
            }

            // Clear previous ordering
            foreach (IDesignSet o in pList)
            {
                // Every order is reset to -1 so the later passes can tell which design sets are
                // still unnumbered.
                o.UpdateOrder = -1.0;
            }

            List<IDesignSet> unsolvedDesignSets = CollectUnsolvedDesignSets(pList);
            // With zero or one unsolved design set no sort is needed, so numbering starts at once.
            if (unsolvedDesignSets.Count < 2)
            {
                int i = 1;
                foreach (IDesignSet designSet in unsolvedDesignSets)
                {
                    designSet.UpdateOrder = i ++;
                }

                foreach (IDesignSet ds in pList)
                {
                    if (ds.UpdateOrder < 0.0)
                    {
                        ds.UpdateOrder = i ++;
                    }
                }
                unsolvedDesignSets.Clear();
            }
            else
            {
                try
                {
                    // Compares two design sets value by value, following the importance order of
                    // the inputs. The first input that differs decides the order.
                    Comparison<IDesignSet> comparer = null;

                    List<IParameterItf> inputs = this.GetEnabledInputParametersByImportance();

                    // Sort algorithm call GetParameterValue. Thus, we have a lock here since it's not thread safe.
                    lock (Addin.Locker)
                    {
                        unsolvedDesignSets.Sort(
                            comparer ?? (comparer = (ds1, ds2) =>
                                {
                                    int r = 0;
                                    foreach (IParameterItf p in inputs)
                                    {
                                        var v1 = ds1.GetParameterValue(p.ID) as IComparable;
                                        var v2 = ds2.GetParameterValue(p.ID) as IComparable;
                                        // If a value is not IComparable, v1 is null and this call
                                        // throws. The catch below traces it, and every UpdateOrder
                                        // stays at -1.
                                        r = v1.CompareTo(v2);
                                        if (r != 0)
                                            break;
                                    }
                                    return r;
                                }));
                    }

                    {
                        int number = 1;
                        foreach (IDesignSet designSet in unsolvedDesignSets)
                        {
                            designSet.UpdateOrder = number++;
                        }

                        foreach (IDesignSet ds in pList)
                        {
                            if (ds.UpdateOrder < 0.0)
                            {
                                ds.UpdateOrder = number ++;
                            }
                        }
                    }
                    unsolvedDesignSets.Clear();
                }
                catch (Exception e)
                {
                    TraceWriter.WriteLine("%%%%%%%%%%%%%% " + e.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the enabled input parameters of the parametric context. Parameters with an
        /// importance rank come first in rank order; the rest follow in numeric order of their
        /// names. The context's parameter set is read under Addin.Locker.
        /// </summary>
        List<IParameterItf> GetEnabledInputParametersByImportance()
        {
            List<IParameterItf> res = new List<IParameterItf>();

            // The ranking is computed for the design point recorded in Setup.
            var parameterImportance = GetInputParametersByImportanceQuery.InvokeAndWait(CommandContext, new DataReference[] { _referenceDP }, true);

            DataReference contextEntity = Addin.GetSourceEntity(CommandContext, Model.Container, "ParametricContext");
            IDXContext context =
                CommandContext.Project.Bind<IDXContext>(contextEntity);

            lock (Addin.Locker)
            {
                Dictionary<string, int> inputsByImportance = new Dictionary<string, int>();

                for (int i = 0; i < context.ParameterSet.Count; i++)
                {
                    IParameterItf p = context.ParameterSet[i];
                    if (p.IsInput() && p.IsEnabled())
                    {
                        var lp = DSUtils.GetManagedParameter(p);
                        // IndexOf gives -1 when the parameter has no rank, and such parameters are
                        // left out of the dictionary.
                        int importance = parameterImportance.IndexOf(lp.Parameter);

                        if (importance != -1)
                        {
                            inputsByImportance.Add(p.ID, importance);
                        }

                        res.Add(p);
                    }
                }

                // Sort by importance, if available.
                res.Sort(
                    (p1, p2) =>
                    {
                        var id1 = p1.ID;
                        var id2 = p2.ID;

                        int importance1;
                        int importance2;
                        if (inputsByImportance.TryGetValue(id1, out importance1))
                        {
                            if (inputsByImportance.TryGetValue(id2, out importance2))
                            {
                                // Ranked parameters sort in ascending rank, and equal ranks
                                // compare as greater. Any ranked parameter sorts before an
                                // unranked one.
                                return importance1 >= importance2 ? 1 : -1;
                            }
                            else
                                return -1;
                        }
                        else if (inputsByImportance.TryGetValue(id2, out importance2))
                        {
                            return 1;
                        }

                        // Sort input parameter by name (P1 ... Pn).
                        var lp1 = DSUtils.GetManagedParameter(p1);
                        var lp2 = DSUtils.GetManagedParameter(p2);

                        // Unranked parameters sort by the number after the first character, so P3
                        // comes before P12 rather than after it. A name whose remainder is not an
                        // integer makes int.Parse throw.
                        return int.Parse(lp1.Parameter.Name.Substring(1)).CompareTo(int.Parse(lp2.Parameter.Name.Substring(1)));
                    });
            }
            return res;
        }

        /// <summary>
        /// Create the design points corresponding to the given designSets.
        /// </summary>
        protected void ReadAndCreateDesignPointsForDesignSets(List<IDesignSet> designSets, bool checkHasPendingTasks)
        {
            this.ProgressHelper.BeginTask("CreateDesignPointsFromDesignSets", string.Empty, designSets.Count);
            try
            {
                DSUtils.Clear();

                string count = designSets.Count.ToString();

                // The index counts every design set, removed ones included, so progress reads like
                // "created : 3 / 5".
                uint i = 0;
                foreach (IDesignSet designSet in designSets)
                {
                    i ++;
                    DataReference dp;
                    bool dpFromPendingTask; 
                    bool createdNewDP = DSUtils.CreateDesignPoint(designSet, checkHasPendingTasks, out dp, out dpFromPendingTask);

                    if (!designSet.IsRemoved)
                    {
                        if (dpFromPendingTask)
                        {
                            DPStatus.UpToDateReusedCount ++;
                        }
                        else
                        {
                            this.DesignPointsToUpdate.Add(dp);
                        }

                        var dpName = (string)GetEntityPropertyQuery.InvokeAndWait(CommandContext, dp, "DisplayText");
                        string dpIndex = i.ToString();
                        if (createdNewDP)
                        {
                            this.DesignPointsToDelete.Add(dp);
                            ProgressHelper.UpdateTask("CreateDesignPointsFromDesignSets", Message.Format("Design Point {0} created : {1} / {2}", dpName, dpIndex, count), 1);
                        }
                        else
                        {
                            ProgressHelper.UpdateTask("CreateDesignPointsFromDesignSets", Message.Format("Design Point {0} reused : {1} / {2}", dpName, dpIndex, count), 1);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceWriter.WriteLine("%%%%%%%%%%%%%% " + e.ToString());
                // Rethrown after tracing; the finally block still ends the progress task.
                throw;
            }
            finally
            {
                ProgressHelper.EndTask("CreateDesignPointsFromDesignSets", null);
            }

            // Make sure parameters in Table View acquire new state and value.
            this.CommandContext.EventManager.PublishAndWait(new DXLinkUpdatedEvent("NewLink"));
        }

        /// <summary>
        /// Opens a sub-progress with the given weight and returns its monitor. The caller must
        /// close the sub-progress after the update. Task-detail propagation is switched off and
        /// done by hand instead: the child's details, or else its status, are copied into the
        /// parent.
        /// </summary>
        protected IProgressMonitor SetupUADPMonitor(string taskName, double parentWorkUnits)
        {
            this.ProgressHelper.OpenSubProgress(taskName, null, parentWorkUnits);

            IProgressMonitor later = this.ProgressHelper.CurrentProgressMonitor;
            later.PropagateTaskDetails = false;
            later.ProgressChanged +=
                    ((IProgressMonitor progressMonitor, IDictionary<string, object> data) =>
                    {
                        if (!string.IsNullOrEmpty(progressMonitor.TaskDetails))
                        {
                            progressMonitor.Parent.TaskDetails = progressMonitor.TaskDetails;
                        }
                        else if (!string.IsNullOrEmpty(progressMonitor.TaskStatus))
                        {
                            progressMonitor.Parent.TaskDetails = progressMonitor.TaskStatus;
                        }
                    });

            return later;
        }

        /// <summary>
        /// Update the design sets using the newly created design points.
        /// </summary>
        protected void UpdateDesignSetsFromDesignPoints(bool hasRetries)
        {
            this.ProgressHelper.BeginTask("UpdateDesignSetsFromDesignPoints", string.Empty, this.DesignPointsToUpdate.Count);
            try
            {
                DSUtils.Context = this.CommandContext;

                // After a cancel, DSUtils is told not to update all design-set values.
                bool updateAllDesignSetsValues = !ProgressHelper.CancelledOrInterrupted;

                // Get rid of DP being updated in this.DesignPointsToUpdate during the foreach loop.
                List<DataReference> designPointsBeingUpdated = this.DesignPointsToUpdate.ToList();

                // Iterates over a copy, because DesignPointsToUpdate is changed inside the loop.
                foreach (DataReference dp in designPointsBeingUpdated)
                {
                    // Update the IDS corresponding to the DP.
                    bool ret = this.DSUtils.UpdateDesignSet(dp, updateAllDesignSetsValues);

                    // There was a problem, keep the DP in DesignPointsToUpdate to retry
                    if (!ret)
                    {
                        UpdateFailure failure;
                        if (DSUtils.HasFailed(dp, out failure))
                        {
                            Failures.Add(failure);

                            if (!hasRetries)
                            {
                                // No retries are left, so the failed design point is no longer
                                // marked for deletion and stays in the project, as the failure
                                // message says.
                                DesignPointsToDelete.Remove(dp);
                            }

                            DPStatus.AddFailure(dp, failure.FailureMessage);
                        }

                        // Decremented for every unsuccessful design point, even when no failure
                        // record was returned.
                        DPStatus.UpToDateSubmittedCount--;
                    }
                    else if (hasRetries)
                    {
                        // Only while retries remain; on the last pass the list is left whole and
                        // cleared later by DeleteAllCreatedDesignPoints.
                        this.DesignPointsToUpdate.Remove(dp);
                    }

                    var dpName = (string)GetEntityPropertyQuery.InvokeAndWait(CommandContext, dp, "DisplayText");
                    this.ProgressHelper.UpdateTask("UpdateDesignSetsFromDesignPoints", Message.Format("Retrieved Values from Design Point {0}", dpName), 1);
                }
            }
            catch (Exception e)
            {
                TraceWriter.WriteLine("%%%%%%%%%%%%%% " + e.ToString());
                throw;
            }
            finally
            {
                this.ProgressHelper.EndTask("UpdateDesignSetsFromDesignPoints", null);
            }
        }

        /// <summary>
        /// Makes the recorded design point active again before any deletion. Design points are
        /// deleted only when PreserveDesignPoints is off. Both lists are cleared either way.
        /// </summary>
        protected void DeleteAllCreatedDesignPoints()
        {
            using (HierarchicalProfileEntry pe = new HierarchicalProfileEntry(CommandContext.ProfileId, "DeleteAllCreatedDesignPoints SetActiveDesignPointCommand"))
            {
                SetActiveDesignPointCommand.InvokeAndWait(CommandContext, _referenceDP);
            }

            if (_deleteCreatedDPs)
            {
                using (HierarchicalProfileEntry pe = new HierarchicalProfileEntry(CommandContext.ProfileId, "DeleteAllCreatedDesignPoints DeleteDesignPointCommand (foreach)"))
                {
                    foreach (DataReference dp in DesignPointsToDelete)
                    {
                        DeleteDesignPointCommand.InvokeAndWait(CommandContext, dp);
                    }
                }
            }

            DesignPointsToDelete.Clear();
            this.DesignPointsToUpdate.Clear();
        }

        protected void PublishInformationalMessageForDesignPointsWithPartiallyUpdatedParameters()
        {
            // Only design points about to be updated are checked. If none has an interrupted
            // output, nothing is published.
            var interruptedDPs = this.DesignPointsToUpdate.Where(dp => this.DSUtils.HasOutputParameterWithInterruptedState(dp)).ToList();

            if (interruptedDPs.Count == 0)
            {
                return;
            }

            string componentName, systemName;
            Addin.GetComponentAndSystemName(CommandContext, Model.Container, out componentName, out systemName);

            var sb = new StringBuilder();
            // The message names the component and system, then lists the design points separated
            // by commas and ending with a period, such as "DP 1, DP 3.".
            sb.AppendLine(Message.Format("The update of the {0} component in {1} will use the following design point(s) where one or more parameters are partially updated. The solution(s) will be updated to completion.", componentName, systemName));

            sb.Append((string)GetEntityPropertyQuery.InvokeAndWait(CommandContext, interruptedDPs[0], "DisplayText"));

            foreach (var dp in interruptedDPs.Skip(1))
            {
                sb.AppendFormat(", {0}", (string)GetEntityPropertyQuery.InvokeAndWait(CommandContext, dp, "DisplayText"));
            }

            sb.Append(".");

            CommandContext.EventManager.PublishAndWait(
                EventBuilder.BuildStandardMessageEvent(
                    MessageType.Information,
                    "PublishInformationalMessageForDesignPointsWithOutputParametersInInterruptedState",
                    CalculateDesignSetHelperTag,
                    sb.ToString(),
                    Model.Container
                ));
        }

        #region IDisposable

        /// <summary>
        /// Dispose managed and unmanaged resources.
        /// </summary>
        public virtual void Dispose()
        {
            if (this.DSUtils != null)
            {
                this.DSUtils.Clear();
            }
        }
#endregion
    }
}
