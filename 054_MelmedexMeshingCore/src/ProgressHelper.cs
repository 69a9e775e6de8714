using System;
using System.Collections.Generic;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Meshing.Core.DataModel;

namespace Melmedex.Meshing.Core
{

    #region ProgressHelper Class

    /// <summary>
    /// The progress helper keeps handy methods to manage the main IProgressMonitor and the nested IProgressMonitor
    /// created from the main monitor. Sub monitors are kept on a stack; the top one is the current monitor.
    /// </summary>
    /// <remarks>Notice that the lifetime of this object depends on the lifetime of the MainProgressMonitor used to initialize it</remarks>
    internal class ProgressHelper : IDisposable
    {
        #region Internal variables

        private IProgressMonitor _mainMonitor;

        SimulationConnection connection;

        private Stack<IProgressMonitor> _SubMonitorsStack = new Stack<IProgressMonitor>();
        private bool _disposed = false;
        private string _debugIndent = string.Empty;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor of the ProgressHelper that uses the given monitor to manage the progress of Analyses and
        /// stop signals given by the user in the GUI or SolverManager (the current tasks and sub tasks are represented by UI ProgressBars).
        /// </summary>
        /// <param name="monitor">If null, the helper does nothing</param>
        public ProgressHelper(IProgressMonitor monitor)
            : this(monitor, false)
        {
        }

        public ProgressHelper(IProgressMonitor monitor, bool createSubTskStopped)
        {
            // A null monitor leaves the helper inert: every method then finds no current monitor
            // and returns without doing anything.
            if (monitor == null)
                return;

            // Initialize internal variables
            _mainMonitor = monitor;
            // Cancel and interrupt go to the same handler, so an interrupt also marks the command
            // as Canceled.
            monitor.ProgressCancelled += new ProgressCancelledHandler(_progressmonitor_ProgressCancelled);
            monitor.ProgressInterrupted += new ProgressInterruptedHandler(_progressmonitor_ProgressCancelled);
            // The main monitor never offers abort or interrupt itself; stopping is offered only
            // through sub monitors opened with CanAbort true.
            monitor.CanAbort = false;
            monitor.CanInterrupt = false;

            // Create monitors for stopping
            if (createSubTskStopped)
            {                
                // Begins the main task with 0.2 work units, then pushes a non-abortable sub
                // monitor that takes 0 parent units and begins it with its own TotalWorkUnits.
                BeginTask(string.Empty, string.Empty, 0.2);
                OpenSubProgress(string.Empty, string.Empty, 0, false);
                // If the main monitor was not Running, nothing was pushed, so this call reaches
                // the main monitor, which BeginTask skips unless it is Stopped.
                BeginTask(string.Empty,string.Empty, CurrentProgressMonitor.TotalWorkUnits);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Method that return the current used ProgressMonitor (top sub monitor, or the main monitor)
        /// </summary>
        public IProgressMonitor CurrentProgressMonitor
        {
            get
            {
                if (_SubMonitorsStack != null && _SubMonitorsStack.Count > 0)
                    return _SubMonitorsStack.Peek();
                return _mainMonitor;
            }
        }

        /// <summary>
        /// Returns true if the MainMonitor task status is either Cancelled or Interrupted.
        /// False if otherwise.
        /// </summary>
        public bool CancelledOrInterrupted
        {
            get
            {
                if (_mainMonitor != null)
                {
                    if (_mainMonitor.ProgressStatus == ProgressStatus.Cancelled || _mainMonitor.ProgressStatus == ProgressStatus.Interrupted)
                        return true;
                }
                return false;
            }
        }
        #endregion

        #region Private
        /// <summary>
        /// Acts on the monitor that raised the event, which is not necessarily the main one.
        /// </summary>
        private void _progressmonitor_ProgressCancelled(IProgressMonitor monitor)
        {
            if (monitor != null)
                monitor.CommandContext.SetCommandCancellationStatus(Melmedex.Core.Commands.CommandCancellationStatus.Canceled);
        }
        #endregion

        #region Methods called by Analysis object

        /// <summary>
        /// Calls <c>BeginTask</c> method on the current progress monitor
        /// </summary>
        /// <param name="taskName">Name of the task</param>
        /// <param name="taskDetails">Label displayed on the Progress Bar</param>
        /// <param name="totalWorkUnits">Total work units of the task (will be completed and updated by UpdateTask)</param>
        public void BeginTask(string taskName, string taskDetails, double totalWorkUnits)
        {
            IProgressMonitor monitor = CurrentProgressMonitor;
            if (monitor == null)
                return;

            // Only a Stopped monitor is begun; calling this on a Running monitor does nothing and
            // does not restart it.
            if (monitor.ProgressStatus == ProgressStatus.Stopped)
            {
                monitor.BeginTask(taskName, totalWorkUnits, null);

                if (!string.IsNullOrEmpty(taskDetails))
                    monitor.TaskDetails = taskDetails;
            }
        }

        /// <summary>
        /// Calls <c>UpdateTask</c> on the current progress monitor after having reporting given details.
        /// </summary>
        /// <param name="taskName">Not used</param>
        /// <param name="taskDetails">Label displayed on the Progress Bar</param>
        /// <param name="workIncrement">Completion progress</param>
        public void UpdateTask(string taskName, string taskDetails, double workIncrement)
        {
            try
            {
                IProgressMonitor monitor = CurrentProgressMonitor;
                if (monitor == null)
                    return;

                // Work and details are applied only while Running, and negative increments are
                // skipped; any exception from the monitor is swallowed.
                if (monitor.ProgressStatus == ProgressStatus.Running)
                {
                    if (!string.IsNullOrEmpty(taskDetails))
                        monitor.TaskDetails = taskDetails;

                    if (workIncrement >= 0)
                        monitor.UpdateTask(workIncrement, null);
                }
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Calls <c>OpenSubProgress</c> on the current progress monitor after having reporting given details.
        /// </summary>
        /// <param name="taskName">Not used</param>
        /// <param name="taskDetails">Label displayed on the Progress Bar</param>
        public IProgressMonitor OpenSubProgress(string taskName, string taskDetails, double parentWorkUnits)
        {
            return OpenSubProgress(taskName, taskDetails, parentWorkUnits, true);
        }

        public IProgressMonitor OpenSubProgress(string taskName, string taskDetails, double parentWorkUnits, bool CanAbort)
        {
            IProgressMonitor monitor = CurrentProgressMonitor;
            if (monitor == null)
                return null;

            // Details are set on the current monitor even when no sub monitor can be created.
            if(!string.IsNullOrEmpty(taskDetails))
                monitor.TaskDetails = taskDetails;

            // When the current monitor is not Running, the current monitor itself is returned and
            // nothing is pushed, so the caller must not call CloseSubProgress for it or another
            // sub monitor would be popped.
            if (monitor.ProgressStatus == ProgressStatus.Running)
            {
                IProgressMonitor subMonitor = monitor.CreateSubProgressMonitor(parentWorkUnits);
                subMonitor.PropagateTaskDetails = true;
                subMonitor.CanAbort = CanAbort;
                subMonitor.CanInterrupt = false;

                // From here on this sub monitor is the target of BeginTask, UpdateTask and EndTask
                // until it is closed.
                _SubMonitorsStack.Push(subMonitor);

                return subMonitor;
            }
            return monitor;
        }

        public void CloseSubProgress()
        {
            if (_SubMonitorsStack == null)
                return;

            try
            {
                // An empty stack is a no-op; each call pops and disposes only the top monitor.
                if (_SubMonitorsStack.Count > 0)
                {
                    IProgressMonitor monitor = _SubMonitorsStack.Pop();
                    if (monitor != null)
                        monitor.Dispose();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Calls <c>EndTask</c> on current progress monitor when it is stopped or running.
        /// </summary>
        /// <param name="taskName">Not used</param>
        /// <param name="taskDetails">Label displayed on the Progress Bar</param>
        public void EndTask(string taskName, string taskDetails)
        {
            // Ends the current monitor without popping it; CloseSubProgress must be called
            // separately.
            IProgressMonitor monitor = CurrentProgressMonitor;

            try
            {
                if (monitor == null)
                    return;

                if (monitor.ProgressStatus == ProgressStatus.Stopped || monitor.ProgressStatus == ProgressStatus.Running)
                {
                    if (!string.IsNullOrEmpty(taskDetails))
                        monitor.TaskDetails = taskDetails;

                    monitor.EndTask(null);
                   
                }
            }
            catch (Exception)
            { }
        }
        //The main monitor is not indented and Progress Manager message relation is "first come first served" fashion,
        //it is the responsibility of the caller to synchronize the main monitor with the counterpart of Progress Manager
        public void EndMainMonitorTask()
        {
            try
            {
                if(_mainMonitor == null)
                    return;
                
                if (_mainMonitor.ProgressStatus == ProgressStatus.Stopped || _mainMonitor.ProgressStatus == ProgressStatus.Running)
                {                    
                    _mainMonitor.TaskDetails = string.Empty;
                    _mainMonitor.EndTask(null);
                }   
            }
            catch(Exception)
            { }
        }

#endregion

        #region Stop/Interrupt stuffs

        public void InitializeConnection(SimulationConnection connection)
        {
            if (connection != null)
            {
                this.connection = connection;
                // The handlers assume Enable and Disable alternate; a Disable without a matching
                // Enable pops whichever sub monitor is on top, including the one made by the
                // constructor.
                connection.DisableStoppableChanged += connection_DisableStoppableChanged;
                connection.EnableStoppableChanged += connection_EnableStoppableChanged;
            }
        }

        void connection_DisableStoppableChanged(object sender, EventArgs e)
        {
            CloseSubProgress();
        }

        void connection_EnableStoppableChanged(object sender, EventArgs e)
        {
            try
            {   
                OpenSubProgress(string.Empty, string.Empty, 0, true);
                // The 0.2 matches the work units the constructor gives the main task; it takes
                // effect only if the current monitor is Running.
                UpdateTask(string.Empty, string.Empty, 0.2);
                // Begins the current monitor with the total it already holds, and only if that
                // monitor is Stopped.
                BeginTask(string.Empty, string.Empty, CurrentProgressMonitor.TotalWorkUnits);
            }
            catch (Exception)
            { }
        }

        #endregion Stop/Interrupt stuffs

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            try
            {
                if (!_disposed)
                {

                    if (disposing)
                    {

                        try
                        {
                            if (_mainMonitor != null)
                            {
                                // A new delegate instance removes the handler because delegates
                                // compare equal by target and method.
                                _mainMonitor.ProgressInterrupted -= new ProgressInterruptedHandler(_progressmonitor_ProgressCancelled);
                                _mainMonitor.ProgressCancelled -= new ProgressCancelledHandler(_progressmonitor_ProgressCancelled);
                            }
                        }
                        catch (Exception)
                        { }

                        // Sub monitors are disposed top first, before the main task is ended and
                        // the main monitor is disposed.
                        while (_SubMonitorsStack.Count > 0)
                        {
                            try
                            {
                                IProgressMonitor monitor = _SubMonitorsStack.Pop();
                                if (monitor != null)
                                    monitor.Dispose();
                            }
                            catch (Exception)
                            { }
                        }

                        if (_mainMonitor != null)
                        {
                            EndMainMonitorTask();
                            // The helper owns the main monitor and disposes it, so the monitor
                            // must not be used after this helper is disposed.
                            _mainMonitor.Dispose();
                        }

                        try
                        {
                            if (connection != null)
                            {
                                connection.DisableStoppableChanged -= connection_DisableStoppableChanged;
                                connection.EnableStoppableChanged -= connection_EnableStoppableChanged;
                            }
                        }
                        catch (Exception)
                        { }
                    }

                }
            }
            catch (Exception)
            { }
            // Set even after a swallowed exception, so a second Dispose does nothing.
            _disposed = true;
        }

        #endregion
    }

    #endregion
}
