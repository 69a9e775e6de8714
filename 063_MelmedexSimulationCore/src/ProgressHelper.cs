using System;
using System.Collections.Generic;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;
using Melmedex;

namespace Melmedex.Simulation.Core
{
	/// <summary>
	/// This helper class makes it easier to manage a hierarchy of progress monitors. This class can be especially helpful 
	/// when the processing logic is complicated and may be executed from different places.
	/// </summary>
	internal class ProgressHelper : IDisposable
	{
		private IProgressMonitor _mainMonitor = null;
        private SimulationConnection connection = null;
		private Stack<IProgressMonitor> _SubMonitorsStack = new Stack<IProgressMonitor>();
		private string _debugIndent = string.Empty;
        DataContainerReference _container;

		/// <summary>
		/// .ctor with a single IProgressMonitor.
		/// </summary>
		/// <param name="monitor"></param>
		/// <param name="createSubTskStopped"></param>
		public ProgressHelper(IProgressMonitor monitor, bool createSubTskStopped, DataContainerReference container)
			: this(monitor, createSubTskStopped, container, false)
		{
		}

		/// <summary>
		/// .ctor.
		/// </summary>
		/// <param name="monitor">IProgressMonitor to use.</param>
		/// <param name="createSubTskStopped">Flag whether to begin/close a subtask of 0.2 of the given monitor.</param>
		/// <remarks>
		/// Passed Monitor can be null, e.g. if it's called from the command line.
		/// </remarks>
		public ProgressHelper(IProgressMonitor monitor, bool createSubTskStopped, DataContainerReference container, bool withCoupling)
		{
			// A null monitor leaves the helper inert: no container, no handlers, and every later
			// call returns early or does nothing.
			if (null == monitor)
			{
				return;
			}
            _container = container;
			_mainMonitor = monitor;

            // With coupling, cancel and interrupt requests are not forwarded to the command
            // context by this helper.
            if (!withCoupling)
            {
                monitor.ProgressCancelled += new ProgressCancelledHandler(_progressmonitor_ProgressCancelled);
                monitor.ProgressInterrupted += new ProgressInterruptedHandler(_progressmonitor_ProgressInterrupted);
            }
			// The order matters: OpenSubProgress pushes only onto a Started monitor, and BeginTask
			// acts only on a Stopped one. So main is started with 0.2 units, gets a non-abortable
			// sub-monitor worth 0.0 of them, and that sub-monitor is then started.
			if (createSubTskStopped)
			{
				BeginTask(string.Empty, string.Empty, 0.2);
				OpenSubProgress(string.Empty, string.Empty, 0.0, false);
				// The sub-monitor is begun with its own TotalWorkUnits, so it keeps the scale it
				// was created with.
				BeginTask(string.Empty, string.Empty, CurrentProgressMonitor.TotalWorkUnits);
			}
		}

		/// <summary>
		/// Get the current IProgressMonitor.
		/// </summary>
		public IProgressMonitor CurrentProgressMonitor
		{
			// The top of the stack is the innermost open sub-monitor. With an empty stack this is
			// the main monitor, which may be null.
			get
			{
				// We check if we have elements inserted already. If yes, the top of the stack represents 
				// the latest/current progress monitor.
				if (_SubMonitorsStack != null &&
					_SubMonitorsStack.Count > 0)
				{
					return _SubMonitorsStack.Peek();
				}
				else
				{
					return _mainMonitor;
				}
			}
		}

		/// <summary>
		/// Gets a flag that states if the progress monitor, or any sub monitors, have had a cancelled
		/// or interrupted status generated.
		/// </summary>
		public bool CancelledOrInterrupted
		{
			get
			{
                if (null != _mainMonitor)
				{
					// Only the main monitor's status is read here; sub-monitors are not inspected.
					if (_mainMonitor.ProgressStatus == Melmedex.Core.ProgressMonitoring.ProgressStatus.Cancelled ||
						_mainMonitor.ProgressStatus == Melmedex.Core.ProgressMonitoring.ProgressStatus.Interrupted)
					{
						return true;
					}
				}
				return false;
			}
		}

        void _progressmonitor_ProgressCancelled(IProgressMonitor monitor)
        {
            if (null != monitor)
            {
                // This only queues the request; the running command has to poll its cancellation
                // status to act on it.
                monitor.CommandContext.SetCommandCancellationStatus(
                    Melmedex.Core.Commands.CommandCancellationStatus.CancelQueued);
            }
        }

        void _progressmonitor_ProgressInterrupted(IProgressMonitor monitor)
        {
            if (null != monitor)
            {
                monitor.CommandContext.SetCommandCancellationStatus(
                    Melmedex.Core.Commands.CommandCancellationStatus.InterruptQueued);
            }
        }

		/// <summary>
		/// Begin the given task with totalWorkUnits and TaskDetails.
		/// </summary>
		/// <param name="taskName"></param>
		/// <param name="taskDetails"></param>
		/// <param name="totalWorkUnits"></param>
		public void BeginTask(string taskName, string taskDetails, double totalWorkUnits)
		{
			IProgressMonitor monitor = this.CurrentProgressMonitor;
			if (null == monitor)
			{
				return;
			}

			// We can call BeginTask only when the status is Stopped.
			if (monitor.ProgressStatus == ProgressStatus.Stopped)
			{
				monitor.BeginTask(taskName, totalWorkUnits, null);
				if (!string.IsNullOrEmpty(taskDetails))
				{
					monitor.TaskDetails = taskDetails;
				}
			}
		}

		/// <summary>
		/// Update the given task.
		/// </summary>
		/// <param name="taskName"></param>
		/// <param name="taskDetails"></param>
		/// <param name="workIncrement"></param>
		public void UpdateTask(string taskName, string taskDetails, double workIncrement)
		{
			try
			{
				IProgressMonitor monitor = this.CurrentProgressMonitor;
				if (null == monitor)
				{
					return;
				}

				if (monitor.ProgressStatus == ProgressStatus.Started)
				{
					if (!string.IsNullOrEmpty(taskDetails))
					{
                        monitor.TaskDetails = taskDetails;
					}
					// A negative increment is dropped, while a new non-empty taskDetails is still
					// applied.
					if (workIncrement >= 0)
					{
						monitor.UpdateTask(workIncrement, null);
					}
				}
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Open a sub progress.
		/// </summary>
		/// <param name="taskName"></param>
		/// <param name="taskDetails"></param>
		/// <param name="parentWorkUnits"></param>
		/// <returns></returns>
		public IProgressMonitor OpenSubProgress(string taskName, string taskDetails, double parentWorkUnits)
		{
			return this.OpenSubProgress(taskName, taskDetails, parentWorkUnits, true);
		}


		/// <summary>
		/// Open a sub progress.
		/// </summary>
		/// <param name="taskName"></param>
		/// <param name="taskDetails"></param>
		/// <param name="parentWorkUnits"></param>
		/// <returns></returns>
		public IProgressMonitor OpenSubProgress(string taskName, string taskDetails, double parentWorkUnits, bool CanAbort)
		{
			IProgressMonitor monitor = this.CurrentProgressMonitor;
			if (null == monitor)
			{
				return null;
			}

			// Details are written even when the monitor is not Started and no sub-monitor is
			// created.
			if (!string.IsNullOrEmpty(taskDetails))
			{
				monitor.TaskDetails = taskDetails;
			}

			if (null != monitor &&
				monitor.ProgressStatus == ProgressStatus.Started)
			{
                    // 1. Create a new sub-progress monitor.
                    IProgressMonitor enhanceProgressMonitor = monitor.CreateSubProgressMonitor(parentWorkUnits);
                    enhanceProgressMonitor.PropagateTaskDetails = true;

                    // CanInterrupt is only ever true when CanAbort is true.
                    if (CanAbort)
                    {
                        // Interrupt permission is decided for the main monitor's command and the
                        // container, not for the current sub-monitor.
                        if (Addin.IsInterruptAllowed(_mainMonitor.CommandContext, _container))
                        {
                            enhanceProgressMonitor.CanInterrupt = true;
                        }
                        else 
                        {
                            enhanceProgressMonitor.CanInterrupt = false;
                        }
                    }
                    else 
                    {
                        enhanceProgressMonitor.CanInterrupt = false; 
                    }
                    enhanceProgressMonitor.CanAbort = CanAbort;
                    // 3. Add the current progress monitor to the stack.
                    _SubMonitorsStack.Push(enhanceProgressMonitor);

					// 4. Return the new sub-progress monitor.
					return enhanceProgressMonitor;
				}

			// Nothing is pushed in this case, so CloseSubProgress calls must match actual pushes,
			// not OpenSubProgress calls.
			return monitor;
		}


		/// <summary>
		/// Close the current SubProgressMonitor.
		/// </summary>
		public void CloseSubProgress()
		{
			if(null == _SubMonitorsStack)
			{
				return;
			}

			try
			{
				// The main monitor is never on the stack, so it is never closed here. An empty
				// stack is a no-op.
				if (_SubMonitorsStack.Count > 0)
				{
					// 1. Get the current progress.
					IProgressMonitor pm = _SubMonitorsStack.Pop();
					// 2. Close this progress.
					if (null != pm)
					{
						pm.Dispose();
					}
				}
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Finalize the current progress by calling EndTask().
		/// </summary>
		/// <param name="taskName"></param>
		/// <param name="taskDetails"></param>
		public void EndTask(string taskName, string taskDetails)
		{
			// This ends the innermost monitor without popping it. CloseSubProgress is still needed
			// afterwards.
			IProgressMonitor monitor = this.CurrentProgressMonitor;
			try
			{
				if (null == monitor)
				{
					return;
				}

				// Monitors in any other status, such as Cancelled or Interrupted, are left as they
				// are.
				if (monitor.ProgressStatus == ProgressStatus.Stopped ||
					monitor.ProgressStatus == ProgressStatus.Started)
				{
					// Set the TaskDetails in case they are non-empty.
					if (!string.IsNullOrEmpty(taskDetails))
					{
						monitor.TaskDetails = taskDetails;
					}
					// Finalize the progress.
					monitor.EndTask(null);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Finalize the main monitor progress by calling EndTask().
		/// </summary>
		public void EndMainMonitorTask()
		{
			try
			{
				if (null == _mainMonitor)
				{
					return;
				}

				if (_mainMonitor.ProgressStatus == ProgressStatus.Stopped ||
					_mainMonitor.ProgressStatus == ProgressStatus.Started)
				{
					// Clear the TaskDetails.
					_mainMonitor.TaskDetails = string.Empty;
					// Finalize the progress.
					_mainMonitor.EndTask(null);
				}
			}
			catch (Exception)
			{
			}
		}
        /// <summary>
        /// For showing stoppable bar
        /// </summary>
        public void InitializeConnection(SimulationConnection connectionTemp)
        {
            if (null != connectionTemp)
            {
                connection = connectionTemp;
                connection.DisableStoppableChanged += new EventHandler(connection_DisableStoppableChanged);
                connection.EnableStoppableChanged += new EventHandler(connection_EnableStoppableChanged);
            }
        }
        /// <summary>
        /// For enabling/disabling stoppable bar
        /// disable the stoppable bar after calling this event
        /// </summary>
        void connection_DisableStoppableChanged(object sender, EventArgs e)
        {
            // Only the innermost sub-monitor is closed, not the whole stack.
            CloseSubProgress();
        }
        
        /// <summary>
        /// For enabling/disabling stoppable bar
        /// enable the stoppable bar after calling this event
        /// </summary>
        void connection_EnableStoppableChanged(object sender, EventArgs e)
        {
            try
            {
                // Every sub-monitor is discarded, so the stoppable bar always restarts directly
                // under the main monitor.
                while (_SubMonitorsStack.Count > 0)
                {
                    CloseSubProgress();
                }
                // With no main monitor, CurrentProgressMonitor is null and the resulting exception
                // is swallowed below. If main is already Started, this call does nothing.
                BeginTask(string.Empty, string.Empty, CurrentProgressMonitor.TotalWorkUnits);
                // The new abortable sub-monitor takes 100.0 of the parent's work units.
                OpenSubProgress(string.Empty, string.Empty, 100.0, true);
                BeginTask(string.Empty, string.Empty, CurrentProgressMonitor.TotalWorkUnits);
                // Only takes effect if the sub-monitor was pushed and started just above.
                UpdateTask(string.Empty, string.Empty, 0.2);
            }
            catch (Exception)
            {
            }
        }

        #region IDisposable Members
        private bool _disposed = false;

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
                            if (null != _mainMonitor)
                            {
                                // A fresh delegate for the same target and method compares equal,
                                // so this removes the handler added in the constructor.
                                _mainMonitor.ProgressInterrupted -= new ProgressInterruptedHandler(_progressmonitor_ProgressInterrupted);
                                _mainMonitor.ProgressCancelled -= new ProgressCancelledHandler(_progressmonitor_ProgressCancelled);
                            }
                        }
                        catch (Exception)
                        {

                        }
                        // Sub-monitors are disposed innermost first, each in its own try, so one
                        // failure does not leave the rest open.
                        while (_SubMonitorsStack.Count > 0)
                        {
                            try
                            {
                                IProgressMonitor pm = _SubMonitorsStack.Pop();
                                if (null != pm)
                                {
                                    pm.Dispose();
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // The helper ends and disposes the main monitor itself, so callers must
                        // not keep using it after Dispose.
                        if (null != _mainMonitor)
                        {
                            EndMainMonitorTask();
                            _mainMonitor.Dispose();
                        }
                        try
                        {
                            if (null != connection)
                            {
                                connection.DisableStoppableChanged -= new EventHandler(connection_DisableStoppableChanged);
                                connection.EnableStoppableChanged -= new EventHandler(connection_EnableStoppableChanged);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Set outside the try so that a second Dispose does nothing, even after a failure
            // partway through.
            _disposed = true;
        }
        #endregion
    }
}
