/*
 * Adapts a core progress monitor to the user-interface IProgressMonitor interface by forwarding
 * each property and method to one wrapped instance, mapping the Task-named members onto Work-named
 * ones. The only state kept locally is the parent link; progress values, status and flags all live
 * in the wrapped monitor, so changes made through either interface are seen by both. A child
 * monitor is made by asking the wrapped monitor for a sub-monitor and wrapping that with this
 * adapter as its parent, so the adapters form a tree that follows the core one. Status is the one
 * member that translates values instead of passing them through.
 */
using Melmedex.Utilities;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Core;

namespace Melmedex.ACT.WorkBench
{
    /// <summary>
    /// class that transtype Melmedex.Core.ProgressMonitoring.IProgressMonitor into ACT 's Melmedex.ACT.Interfaces.UserInterface.IProgressMonitor class
    /// 
    /// This class is only a wrapper of an internal interface.
    /// </summary>
    public class ProjectProgressMonitor : IProgressMonitor
    {
        #region Private members

        /// <summary>
        /// Every member dereferences this field, so a monitor must be supplied to the constructor;
        /// a null one only fails when a member is first used.
        /// </summary>
        private Melmedex.Core.ProgressMonitoring.IProgressMonitor _internalMonitor;

        /// <summary>
        /// parent
        /// </summary>
        private IProgressMonitor _parent;

        #endregion Private members

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectProgressMonitor(Melmedex.Core.ProgressMonitoring.IProgressMonitor monitor)
        {
            // Top-level constructor: _parent stays null, so Parent reports no parent for this
            // monitor.
            _internalMonitor = monitor;
        }

        public ProjectProgressMonitor(Melmedex.Core.ProgressMonitoring.IProgressMonitor monitor, IProgressMonitor parent)
        {
            _internalMonitor = monitor;
            // The parent is kept only for the Parent getter; none of the forwarding members
            // consult it.
            _parent = parent;
        }

        #endregion Constructors

        #region IProgressMonitor implementation

        /// <summary>
        /// Read-only pass-through of the wrapped monitor's task name; the adapter exposes no setter
        /// for it.
        /// </summary>
        public string WorkName
        {
            get
            {
                return _internalMonitor.TaskName;
            }
        }

        public string WorkStatus
        {
            get
            {
                return _internalMonitor.TaskStatus;
            }
            set
            {
                _internalMonitor.TaskStatus = value;
            }
        }

        public string WorkDetails
        {
            get
            {
                return _internalMonitor.TaskDetails;
            }
            set
            {
                _internalMonitor.TaskDetails = value;
            }
        }

        /// <summary>
        /// Totals and completed units (CompletedWorkUnits below) are read straight from the wrapped
        /// monitor, so any progress fraction has to be computed by the caller from these two
        /// values.
        /// </summary>
        public double TotalWorkUnits
        {
            get
            {
                return _internalMonitor.TotalWorkUnits;
            }
        }

        public IProgressMonitor Parent
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// Both propagation flags are stored in the wrapped monitor; what propagating means is
        /// decided there, not by this adapter.
        /// </summary>
        public bool PropagateWorkStatus
        {
            get
            {
                return _internalMonitor.PropagateTaskStatus;
            }
            set
            {
                _internalMonitor.PropagateTaskStatus = value;
            }
        }

        public bool PropagateWorkDetails
        {
            get
            {
                return _internalMonitor.PropagateTaskDetails;
            }
            set
            {
                _internalMonitor.PropagateTaskDetails = value;
            }
        }

        public bool CanAbort
        {
            get
            {
                return _internalMonitor.CanAbort;
            }
            set
            {
                _internalMonitor.CanAbort = value;
            }
        }

        public bool CanInterrupt
        {
            get
            {
                return _internalMonitor.CanInterrupt;
            }
            set
            {
                _internalMonitor.CanInterrupt = value;
            }
        }

        /// <summary>
        /// BeginWork, UpdateWork and EndWork pass their arguments through unchanged, so whatever
        /// call order the wrapped monitor requires applies equally to callers of these methods.
        /// </summary>
        public void BeginWork(string name, double units)
        {
            _internalMonitor.BeginTask(name, units);
        }

        public void UpdateWork(double units)
        {
            _internalMonitor.UpdateTask(units);
        }

        public void EndWork()
        {
            _internalMonitor.EndTask();
        }

        public IProgressMonitor CreateChildMonitor(double units)
        {
            // The units given here are handed to the core sub-monitor; the wrapper then gets this
            // adapter as parent, so child.Parent returns this instance.
            Melmedex.Core.ProgressMonitoring.IProgressMonitor childMonitor = _internalMonitor.CreateSubProgressMonitor(units);
            return new ProjectProgressMonitor(childMonitor, this);
        }

        public ProgressStatus Status
        {
            get
            {
                // Initial value is overwritten by every branch of the switch below.
                var progressStatus = ProgressStatus.TaskDone;
                switch (_internalMonitor.ProgressStatus)
                {
                    case global::Melmedex.Core.ProgressMonitoring.ProgressStatus.Cancelled:
                        progressStatus = ProgressStatus.TaskCanceled;
                        break;
                    case global::Melmedex.Core.ProgressMonitoring.ProgressStatus.Failed:
                        progressStatus = ProgressStatus.TaskFailed;
                        break;
                    case global::Melmedex.Core.ProgressMonitoring.ProgressStatus.Interrupted:
                        progressStatus = ProgressStatus.TaskInterrupted;
                        break;
                    case global::Melmedex.Core.ProgressMonitoring.ProgressStatus.Running:
                        progressStatus = ProgressStatus.TaskRunning;
                        break;
                    case global::Melmedex.Core.ProgressMonitoring.ProgressStatus.Ready:
                        progressStatus = ProgressStatus.TaskReady;
                        break;
                    // Any core value not listed above falls through to here and is reported as
                    // TaskDone.
                    default:
                        progressStatus = ProgressStatus.TaskDone;
                        break;
                }
                return progressStatus;
            }
        }

        public double CompletedWorkUnits
        {
            get
            {
                return _internalMonitor.CompletedWorkUnits;
            }
        }

        #endregion IProgressMonitor implementation

    }
}
