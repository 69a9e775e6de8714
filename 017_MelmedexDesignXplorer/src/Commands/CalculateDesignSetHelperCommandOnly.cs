/*
 * Runs the design-point update command while a private event observer listens for framework
 * failure messages and "DesignPointUpdated" events, and turns each into a change to the matching
 * design set. The observer is subscribed from construction until it is disposed at the end of the
 * using block. Events that arrive while the command is awaited are therefore handled as they come.
 * Each observed design point is handled at most once. It is either marked failed or has its design
 * set recomputed, and each affected set is announced with a DXDesignSetUpdatedEvent. Exceptions
 * from the command are recorded as UpdateFailure entries and traced, not rethrown.
 */
using System;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.Messaging;
using Melmedex.Core.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Persistence;
using Melmedex.DesignXplorer.Utils;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities.Collections;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignXplorer.Commands
{
    class CalculateDesignSetHelperCommandOnly : CalculateDesignSetHelper
    {
        public CalculateDesignSetHelperCommandOnly(DataReference model) :
            base(model)
        {
        }

        protected override void RunUpdateDesignPointsCommand(IProgressMonitor monitor)
        {
            // Throws before the command starts if there are no design points to update, because
            // the observer constructor rejects an empty collection.
            using (var observer = new CDSEventsObserver(DSUtils, Model, ProgressHelper, DesignPointsToUpdate))
            {
                try
                {
                    var updateCommand = UpdateDesignPoints(monitor);
                    // When the command reports a non-null GetOnceSet, every ancestor monitor up to
                    // and including the first one named "UpdateCellCommand" (or up to the root) is
                    // marked for long-running cancel and interrupt.
                    if (updateCommand.GetOnceSet() != null)
                    {
                        var parentMonitor = monitor.Parent;
                        while (parentMonitor != null)
                        {
                            parentMonitor.IsLongRunningCancel = true;
                            parentMonitor.IsLongRunningInterrupt = true;
                            if (parentMonitor.TaskName == "UpdateCellCommand")
                                break;
                            parentMonitor = parentMonitor.Parent;
                        }
                    }
                    // Blocks until the command ends, which keeps the observer subscribed for the
                    // whole run.
                    updateCommand.Wait();
                }
                catch (UserReadableFailureException urfe)
                {
                    Failures.Add(new UpdateFailure(string.Empty, urfe, UpdateFailure.Types.DebugFailure));
                    TraceWriter.WriteLine("%%%%%%%%%%%%%% " + urfe.ToString());
                }
                catch (CommandFailedException commandFailed)
                {
                    // Records the inner exception, not the wrapping CommandFailedException, while
                    // the trace line still shows the full wrapper.
                    Failures.Add(new UpdateFailure(string.Empty, commandFailed.InnerException, UpdateFailure.Types.DebugFailure));
                    TraceWriter.WriteLine("%%%%%%%%%%%%%% " + commandFailed.ToString());
                }
                catch (Exception ex)
                {
                    Failures.Add(new UpdateFailure(string.Empty, ex, UpdateFailure.Types.DebugFailure));
                    TraceWriter.WriteLine("%%%%%%%%%%%%%% " + ex.ToString());
                }

                // Runs after any exception has been recorded, so a cancel or interrupt seen during
                // the run is still enforced.
                if (ProgressHelper.CancelledOrInterrupted)
                {
                    ProgressHelper.ForceCancellation();
                }
            }
        }

        private class CDSEventsObserver : IEventObserver, IDisposable
        {
            private readonly List<DataReference> _observedDesignPoints;
            /// <summary>
            /// Message texts already handled, so a repeated failure message is ignored after its
            /// first arrival.
            /// </summary>
            private readonly List<string> _messages = new List<string>();
            private readonly DataReference _model;
            private readonly DesignSetUtils _dsutils;
            private readonly ProgressHelper _progressHelper;
            public CDSEventsObserver(DesignSetUtils dsutils, DataReference model, ProgressHelper progressHelper, ICollection<DataReference> designPointsToObserve)
            {
                if (dsutils == null || model == null || designPointsToObserve.Count == 0) throw new ArgumentNullException();
                _dsutils = dsutils;
                // A private copy, so removing handled design points does not change the caller's
                // collection.
                _observedDesignPoints = new List<DataReference>(designPointsToObserve);
                _model = model;
                _progressHelper = progressHelper;

                EventManager.FrameworkInstance.SubscribeMessage(this, MessageType.Fail);
                EventManager.FrameworkInstance.SubscribeTopic(this, "Project");
            }

            public void Receive(IEvent eventInfo)
            {
                var standardMessageEvent = eventInfo as StandardMessageEvent;
                // Failure messages are skipped once progress is cancelled or interrupted. Such a
                // message then falls through to the event-name test below.
                if (standardMessageEvent != null && !_progressHelper.CancelledOrInterrupted && !_messages.Contains(standardMessageEvent.Message))
                {
                    _messages.Add(standardMessageEvent.Message);
                    var failedDesignPoint = (DataReference)standardMessageEvent.GetData("FailedDesignPoint");
                    if (failedDesignPoint != null && _observedDesignPoints.Contains(failedDesignPoint))
                    {
                        // Publishes only if a context is present, for example one stored by an
                        // earlier "DesignPointUpdated" event below.
                        var sets = _dsutils.SetAsFailed(failedDesignPoint, standardMessageEvent.Message);
                        _observedDesignPoints.Remove(failedDesignPoint);
                        // Notify
                        if (_dsutils.Context != null)
                            foreach (var set in sets)
                                _dsutils.Context.EventManager.PublishAndWait(new DXDesignSetUpdatedEvent(_model, set, "UpdateCellCommand"));
                    }
                }
                else if (eventInfo.Name == "DesignPointUpdated")
                {
                    var standardEvent = eventInfo as StandardEvent;
                    var context = (IProtectedContext)standardEvent.GetData("CommandContext");
                    var designPoint = (DataReference)standardEvent.GetData("DesignPoint");
                    if (_observedDesignPoints.Contains(designPoint))
                    {
                        CollectData(context, designPoint);

                        // Stores the context before UpdateDesignSet, so later failure handling can
                        // publish through it too.
                        _dsutils.Context = context;
                        IDesignSet result;
                        _dsutils.UpdateDesignSet(designPoint, true, out result);
                        // The cache is saved after every single design point, not once at the end.
                        Addin.SaveDesignSetCache(context);

                        _observedDesignPoints.Remove(designPoint);
                        // Notify
                        context.EventManager.PublishAndWait(new DXDesignSetUpdatedEvent(_model, result, "UpdateCellCommand"));
                    }
                }
            }

            public void Dispose()
            {
                // Removes both subscriptions made in the constructor.
                EventManager.FrameworkInstance.Unsubscribe(this);
            }
        } // class CDSEventsObserver
    }
}
