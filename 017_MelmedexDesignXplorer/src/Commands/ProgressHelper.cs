/*
 * Wraps a progress monitor and keeps a stack of sub-monitors, so that progress steps report to the
 * innermost open level. The steps can be called directly or arrive as message events from the
 * source private:DesignXplorer. Their Details text is pipe-separated, as
 * command|taskId|details|number. When the monitor is cancelled or interrupted, the command context
 * gets the matching status, an Interrupted event goes to the inherited Receive, and
 * ProgressCancelled is raised. Each OpenSubProgress is expected to be paired with a
 * CloseSubProgress. Dispose detaches every subscription and disposes any sub-monitors still open.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Text;
using Melviren.ComponentSystem;
using Melviren.ComponentSystem.Interop;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;

#endregion

namespace Melmedex.DesignXplorer.Commands
{
    internal class ProgressHelper: EventSubscribeCpp, IEventObserver, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Set on the first Dispose, so later calls do nothing.
        /// </summary>
        private bool _isdisposed;
        /// <summary>
        /// Only the accepted native observers are kept here, so that Dispose can unsubscribe
        /// exactly those.
        /// </summary>
        private readonly List<object> _subscribers;

        /// <summary>
        /// Top-level monitor. It is used whenever the sub-monitor stack is empty and is the only
        /// monitor whose cancellation events are handled.
        /// </summary>
        private readonly IProgressMonitor _mainMonitor;

        /// <summary>
        /// Innermost open sub-monitor on top. The initial capacity of 10 only presizes the stack,
        /// which grows past it.
        /// </summary>
        private readonly Stack<IProgressMonitor> _subMonitorsStack = new Stack<IProgressMonitor>(10);
        /// <summary>
        /// Gains one space per open sub-progress, so trace lines show nesting depth.
        /// </summary>
        private readonly StringBuilder _debugIndent = new StringBuilder(10);

        /// <summary>
        /// Every BeginTask passes this title to the monitor. The taskId arguments only appear in
        /// trace output.
        /// </summary>
        private readonly string _taskTitle;

        #endregion

        #region Public Events

        /// <summary>
        /// Raised after the native Interrupted event has been sent, for both cancel and interrupt.
        /// </summary>
        public event ProgressCancelledHandler ProgressCancelled;

        #endregion

        #region Constructors

        /// <summary>A progress helper without native subscribers.</summary>
        public ProgressHelper(IProgressMonitor monitor, string taskTitle) : this(monitor, taskTitle, new object[0])
        {
        }

        /// <summary>A progress helper with one native subscriber (the engine's object whose work it follows).</summary>
        public ProgressHelper(IProgressMonitor monitor, string taskTitle, object subscriber) : this(monitor, taskTitle, new[] { subscriber })
        {
        }

        /// <summary>
        /// Handlers are attached to the monitor passed in, which is the same object that Dispose
        /// detaches them from through _mainMonitor.
        /// </summary>
        public ProgressHelper(IProgressMonitor monitor, string taskTitle, IEnumerable<object> subscribers)
        {
            _mainMonitor = monitor;
            _taskTitle = taskTitle;

            monitor.ProgressCancelled += _progressmonitor_ProgressCancelled;
            monitor.ProgressInterrupted += _progressmonitor_ProgressInterrupted;
            EventManager.FrameworkInstance.SubscribeMessage(
                this,
                MessageType.WorkflowCancel);

            // A free monitor starts with abort and interrupt disabled. They are enabled again
            // below only if at least one native observer is accepted.
            if (monitor.ProgressStatus == ProgressStatus.Free)
            {
                monitor.CanAbort = false;
                monitor.CanInterrupt = false;
            }

            _subscribers = new List<object>();
            foreach (var subscriber in subscribers)
            {
                // The type test already rejects null, so subscribers that are null or are not
                // IEventObserverCpp are silently dropped.
                if (subscriber != null && subscriber is IEventObserverCpp)
                {
                    Subscribe(subscriber);
                    _subscribers.Add(subscriber);

                    if (monitor.ProgressStatus == ProgressStatus.Free)
                    {
                         monitor.CanAbort = true;
                         monitor.CanInterrupt = true;
                    }
                }
            }
        }

        #endregion

        #region Public Properties

        public IProgressMonitor CurrentProgressMonitor
        {
            get
            {
                // With no open sub-progress this is the main monitor. After two OpenSubProgress
                // calls it is the second sub-monitor.
                return _subMonitorsStack.Count > 0 ? _subMonitorsStack.Peek() : _mainMonitor;
            }
        }

        public bool CancelledOrInterrupted
        {
            get
            {
                // False when there is no main monitor. Otherwise it is true if either the monitor
                // status or its command context's cancellation status is Cancelled or Interrupted,
                // so a cancel set only on the context still stops updates.
                return _mainMonitor != null &&
                    (_mainMonitor.ProgressStatus == ProgressStatus.Cancelled ||
                    _mainMonitor.ProgressStatus == ProgressStatus.Interrupted ||
                    (_mainMonitor.CommandContext != null &&
                    (_mainMonitor.CommandContext.CancellationStatus == CommandCancellationStatus.Interrupted ||
                    _mainMonitor.CommandContext.CancellationStatus == CommandCancellationStatus.Cancelled)));
            }
        }

        #endregion

        #region Main required functions

        private void _progressmonitor_ProgressCancelled(IProgressMonitor monitor)
        {
            // Records the status on the command context before the shared path runs, so code that
            // checks CancelledOrInterrupted sees it.
            if (monitor.CommandContext != null)
                monitor.CommandContext.SetCommandCancellationStatus(CommandCancellationStatus.Cancelled);
            OnProgressCancelled(monitor);
        }

        private void _progressmonitor_ProgressInterrupted(IProgressMonitor monitor)
        {
            if (monitor.CommandContext != null)
                monitor.CommandContext.SetCommandCancellationStatus(CommandCancellationStatus.Interrupted);
            OnProgressCancelled(monitor);
        }

        /// <summary>
        /// Receive here resolves to the inherited method, because the explicit
        /// IEventObserver.Receive cannot be called by simple name. Any exception it throws is
        /// swallowed, so the managed event is still raised.
        /// </summary>
        private void OnProgressCancelled(IProgressMonitor monitor)
        {
            // Pause possible service sessions
            EventInfoCppImpl evCpp = new EventInfoCppImpl();
            evCpp.Name = "Interrupted";
            evCpp.Source = "private:DesignXplorer";
            evCpp.Topic = "Progress";
            try
            {
                Receive(evCpp);
            }
            catch
            {
                // Do nothing for now
            }

            if (ProgressCancelled != null)
                ProgressCancelled(monitor);
        }

        #endregion

        #region Subprogress util functions

        private void Indent()
        {
            _debugIndent.Append(' ');
        }

        private void Unindent()
        {
            // Guarded so that an extra close cannot make the length negative.
            if (_debugIndent.Length > 0) _debugIndent.Length -= 1;
        }

        #endregion

        #region Progress API

        public void BeginTask(string taskId, string taskDetails, string taskStatus, double totalWorkUnits)
        {
            IProgressMonitor currentMonitor = CurrentProgressMonitor;
            if (currentMonitor == null) return;
            // Only a free monitor is started. A running one just logs the failed begin, and any
            // other status, such as cancelled, is ignored silently.
            if (currentMonitor.ProgressStatus == ProgressStatus.Free)
            {
                currentMonitor.BeginTask(_taskTitle, totalWorkUnits);
                if (!String.IsNullOrEmpty(taskDetails)) currentMonitor.TaskDetails = taskDetails;
                if (!String.IsNullOrEmpty(taskStatus)) currentMonitor.TaskStatus = taskStatus;

                TraceWriter.WriteLine("-DXPROGRESS- " + _debugIndent + "Begin: " + taskId + "(" + totalWorkUnits + ")");
            }
            else if (currentMonitor.ProgressStatus == ProgressStatus.Running)
                TraceWriter.WriteLine("-DXPROGRESS- " + _debugIndent + "Begin: " + taskId +
                    " FAILED: Progress monitor has already started running for this task!");
        }

        /// <summary>
        /// This overload forwards the title as the taskId and sets no status. The trace line
        /// therefore shows the title, not the taskId given.
        /// </summary>
        public void BeginTask(string taskId, string taskDetails, double totalWorkUnits)
        {
            BeginTask(_taskTitle, taskDetails, null, totalWorkUnits);
        }

        public void UpdateTask(string taskId, string taskDetails, double workIncrement)
        {
            IProgressMonitor currentMonitor = CurrentProgressMonitor;
            if (currentMonitor == null) return;

            // Updates stop once the monitor is not running or cancellation is seen on the main
            // monitor or its context.
            if (currentMonitor.ProgressStatus == ProgressStatus.Running && !CancelledOrInterrupted)
            {
                if (!String.IsNullOrEmpty(taskDetails)) currentMonitor.TaskDetails = taskDetails;
                // Zero is applied, while a negative increment is logged and dropped. Task details
                // are still updated and the update trace line is still written.
                if (workIncrement >= 0)
                    currentMonitor.UpdateTask(workIncrement);
                else
                    TraceWriter.WriteLine("-DXPROGRESS- NEGATIVE WORKINCREMENT!!!!!!!!!!");

                TraceWriter.WriteLine("-DXPROGRESS- " + _debugIndent + "Update: " + taskId + " inc =" + workIncrement + ", " + taskDetails);
            }
        }

        public void OpenSubProgress(string taskId, string taskDetails, double parentWorkUnits)
        {
            IProgressMonitor currentMonitor = CurrentProgressMonitor;
            if (currentMonitor == null) return;
            // The details are set on the current monitor before the sub-monitor is created, even
            // when it is not running.
            if (!String.IsNullOrEmpty(taskDetails)) currentMonitor.TaskDetails = taskDetails;
            IProgressMonitor newMonitor;
            if (currentMonitor.ProgressStatus == ProgressStatus.Running)
            {
                // The sub-monitor accounts for parentWorkUnits of the parent's total. For example,
                // with 10 parent units it consumes 10 of the parent's work, however many units the
                // sub-task itself begins with.
                newMonitor = currentMonitor.CreateSubProgressMonitor(parentWorkUnits);
                newMonitor.PropagateTaskDetails = true;

                newMonitor.CanAbort = true;
                newMonitor.CanInterrupt = true;

                // A sub-monitor without a command context inherits the main one, so
                // CancelledOrInterrupted and DataUpdated still find a context at deeper levels.
                if (newMonitor.CommandContext == null)
                {
                    // Update command context
                    newMonitor.CommandContext = _mainMonitor.CommandContext;
                }

                _subMonitorsStack.Push(newMonitor);
                TraceWriter.WriteLine("-DXPROGRESS- " + _debugIndent + "OpenSubProgress#" + _subMonitorsStack.Count + " (" + parentWorkUnits + " parentUnits): " + taskId);
            }
            else
            {
                // A null monitor is pushed when the parent is not running, so the matching
                // CloseSubProgress still pops one entry and the depth stays balanced.
                newMonitor = NullProgressMonitor.CreateInstance();
                _subMonitorsStack.Push(newMonitor);
                TraceWriter.WriteLine("-DXPROGRESS- " + _debugIndent + "OpenSubProgress#" + _subMonitorsStack.Count + " for " + taskId + " : not running!");
            }
            Indent();
        }

        public void CloseSubProgress()
        {
            // Depth before the pop, so the trace shows the number of the level being closed. On an
            // empty stack the close is only logged.
            int id = _subMonitorsStack.Count;
            if (_subMonitorsStack.Count > 0)
                try
                {
                    IProgressMonitor previousMonitor = _subMonitorsStack.Pop();
                    // Exceptions from the cast or Dispose are swallowed. The entry is already
                    // popped, but Unindent is then skipped, which leaves trace indentation one
                    // space deeper.
                    if (previousMonitor != null) ((IDisposable)previousMonitor).Dispose();
                    Unindent();
                }
                catch
                {
                    // Do nothing for now
                }
            TraceWriter.WriteLine("-DXPROGRESS- " + _debugIndent + "CloseSubProgress#" + id);
        }

        public void EndTask(string taskId, string taskDetails = null)
        {
            TraceWriter.WriteLine("-DXPROGRESS- " + _debugIndent + "End: " + taskId);

            IProgressMonitor currentMonitor = CurrentProgressMonitor;
            if (currentMonitor == null) return;

            // A free or running monitor is ended, as is a cancelled or interrupted one flagged as
            // long-running. Other cancelled or interrupted states are left as they are.
            if (currentMonitor.ProgressStatus == ProgressStatus.Free ||
                currentMonitor.ProgressStatus == ProgressStatus.Running ||
                (currentMonitor.ProgressStatus == ProgressStatus.Cancelled && currentMonitor.IsLongRunningCancel) ||
                (currentMonitor.ProgressStatus == ProgressStatus.Interrupted && currentMonitor.IsLongRunningInterrupt))
            {
                if (!String.IsNullOrEmpty(taskDetails)) currentMonitor.TaskDetails = taskDetails;
                currentMonitor.EndTask();
            }
        }

        /// <summary>
        /// Takes the cancel path with the current monitor but sets no cancellation status on the
        /// command context.
        /// </summary>
        public void ForceCancellation()
        {
            IProgressMonitor currentMonitor = CurrentProgressMonitor;
            if (currentMonitor == null)
                return;

            OnProgressCancelled(currentMonitor);
        }

        #endregion

        #region IEventOberverCpp methods

        void IEventObserver.Receive(IEvent eventInfo)
        {
            // Events from other sources are ignored. A matching event is expected to be a
            // StandardMessageEvent, since its Details are read without a null check.
            if (eventInfo.Source == "private:DesignXplorer")
            {
                StandardMessageEvent msgEvent = eventInfo as StandardMessageEvent;

                string[] splitDetails = msgEvent.Details.Split(new[] {'|'});

                // Fewer than four fields is ignored, even for commands that use fewer, so
                // CloseSubProgress still needs placeholder fields.
                if (splitDetails.Length < 4)
                    return;

                switch (splitDetails[0])
                {
                    case "Begin":
                        // Numbers are parsed with the invariant culture, so
                        // "Progress|mesh|Meshing|2.5" means UpdateTask("mesh", "Meshing", 2.5),
                        // and "2,5" would throw.
                        BeginTask(splitDetails[1], splitDetails[2], Double.Parse(splitDetails[3], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "Progress":
                        UpdateTask(splitDetails[1], splitDetails[2], Double.Parse(splitDetails[3], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "OpenSubProgress":
                        OpenSubProgress(splitDetails[1], splitDetails[2], Double.Parse(splitDetails[3], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "CloseSubProgress":
                        CloseSubProgress();
                        break;
                    case "End":
                        // The fourth field is required by the length check but unused here.
                        EndTask(splitDetails[1], splitDetails[2]);
                        break;
                    case "DataUpdated":
                        // This came from C++, should translate to old DataModel notification.

                        IProgressMonitor currentMonitor = CurrentProgressMonitor;
                        // Without a current monitor or command context, the data notification is
                        // dropped.
                        if (currentMonitor == null || currentMonitor.CommandContext == null)
                            return;

                        // Both events are published and waited on in this order. The trace line
                        // after them echoes the fourth field.
                        currentMonitor.CommandContext.EventManager.PublishAndWait(new DXMonitoringEvent(null, "DataUpdated"));
                        currentMonitor.CommandContext.EventManager.PublishAndWait(new DXModelUpdatedEvent(null, "UpdateCellCommand"));

                        TraceWriter.WriteLine("-" + splitDetails[0] + "- : " + splitDetails[3]);
                        break;
                }
            }
        }

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            // Marked disposed first, so a second call does nothing.
            if (!_isdisposed)
            {
                _isdisposed = true;
                EventManager.FrameworkInstance.Unsubscribe(this);
                _mainMonitor.ProgressInterrupted -= _progressmonitor_ProgressInterrupted;
                _mainMonitor.ProgressCancelled -= _progressmonitor_ProgressCancelled;

                // Dispose sub monitors in the stack
                while (_subMonitorsStack.Count > 0)
                {
                    try
                    {
                        IProgressMonitor prev = _subMonitorsStack.Pop();
                        if (prev != null) ((IDisposable)prev).Dispose();
                    }
                        // This should never happen
                    catch
                    {
                    }
                }

                // Native observers are unsubscribed last, after the sub-monitors have been
                // disposed.
                foreach (var subscriber in _subscribers)
                {
                    Unsubscribe(subscriber);
                }
            }
        }

        #endregion
    }
}
