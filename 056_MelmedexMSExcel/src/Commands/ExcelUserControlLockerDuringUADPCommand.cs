/*
 * During a UADP execute, locks user control of Excel for the containers being updated and keeps
 * input range values that CreateExcelRanges pushed. The first Setup call after construction or
 * Dispose subscribes to the "Project" topic and takes the lock, and later calls only add
 * containers. When the "AllUpdatesCompleted" event arrives, the stored values, or else the tree
 * values, are written to every input named range. The instance then disposes itself, which
 * unsubscribes it and releases the lock. The Setup call also makes the progress monitor
 * cancellable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using ProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.MSExcel.Core;
using Melmedex.MSExcel.DataModel;
using Melmedex.MSExcel.Queries;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using Melmedex.Utilities;
using Melmedex.Core.Commands.Standard;

namespace Melmedex.MSExcel.Commands
{
	internal sealed class ExcelUserControlLockerDuringUADPCommand : Singleton<ExcelUserControlLockerDuringUADPCommand>, IEventObserver, IDisposable
	{
		/// <summary>
		/// Keyed by range reference. A range must be popped before it is pushed again, because
		/// Dictionary.Add throws ArgumentException when the key already exists.
		/// </summary>
		private readonly Dictionary<DataReference, Quantity> _storedInputRangeCurrentValues = new Dictionary<DataReference, Quantity>();

		private IDisposable _locker;
		/// <summary>
		/// Null means no setup is active; a non-null list means the lock is held and the
		/// subscription is active.
		/// </summary>
		private List<ProjectSystem.DataContainerReference> _containers;

		private ExcelUserControlLockerDuringUADPCommand()
		{
		}

		public void Setup(ProjectSystem.DataContainerReference container, IFullContext context)
		{
			IProgressMonitor progressMonitor = context.ProgressMonitor;
			// Handlers are attached only when a monitor exists and has not started yet.
			if (progressMonitor != null && progressMonitor.ProgressStatus == ProgressStatus.NotStarted)
			{
				progressMonitor.CanAbort = true;
				progressMonitor.CanInterrupt = true;
				progressMonitor.ProgressCancelled += new ProgressCancelledHandler(ProgressMonitorCancelled);
				progressMonitor.ProgressInterrupted += new ProgressInterruptedHandler(ProgressMonitorCancelled);
			}

			if (_containers == null)
			{
				if (!EventManager.FrameworkInstance.IsObserverSubscribed(this))
				{
                    EventManager.FrameworkInstance.SubscribeTopic(this, "Project");
				}

                _locker = ExcelConnection.Instance.LockUserControl();
				_containers = new List<ProjectSystem.DataContainerReference>();
			}
			// Containers are compared by equality, so registering the same container twice adds it
			// only once.
			if (!_containers.Contains(container))
			{
				_containers.Add(container);
			}
		}

		public void PushInputRangeCurrentValue(DataReference inputRange, Quantity value)
		{
			_storedInputRangeCurrentValues.Add(inputRange, value);
		}

		public bool TryPopInputRangeCurrentValue(DataReference inputRange, out Quantity value)
		{
			// A successful pop removes the entry, so each stored value is applied only once.
			if (_storedInputRangeCurrentValues.TryGetValue(inputRange, out value))
			{
				_storedInputRangeCurrentValues.Remove(inputRange);
				return true;
			}
			return false;
		}

		public bool IsLocked(ProjectSystem.DataContainerReference container)
		{
			return _containers != null && _containers.Contains(container);
		}

		private static void ProgressMonitorCancelled(IProgressMonitor progressMonitor)
		{
            // An interrupted monitor maps to Interrupted, and any other cancelled state maps to
            // Aborted.
            progressMonitor.CommandContext.SetCommandCancellationStatus(progressMonitor.ProgressStatus == ProgressStatus.Interrupted ?
				CommandCancellationStatus.Interrupted : CommandCancellationStatus.Aborted);
		}

		private void ProcessAllUpdatesCompleted(IProtectedContext context)
		{
			try
			{
				foreach (ProjectSystem.DataContainerReference container in _containers)
				{
					DataReferenceSet parameterRefs = GetAllParametersForContainerQuery.InvokeAndWait(context, container);
					// A container without parameters is skipped entirely, and its workbook is not
					// activated.
					if (parameterRefs.Count > 0)
					{
						//there are changes in the Workbench tree, we need to save...
						var mngtRef = GetExcelSetupQuery.InvokeAndWait(context, container);
						var fileRef = GetFileInvoker.InvokeAndWait(context, mngtRef);
						ExcelConnection.Instance.ActivateWorkbook(context, fileRef);
						foreach (var parameterRef in parameterRefs)
						{
                            ParameterizedEntityPropertiesCollection parameters = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, parameterRef, container);
							// The first key of the parameterized-entity collection is taken as the
							// named range bound to the parameter.
							DataReference xlsRange = parameters.Keys.First();
							var properties = GetEntityPropertiesQuery.InvokeAndWait(context, xlsRange);
							bool isOutput = (bool)properties["IsOutput"];
							if (!isOutput)
							{
								Quantity val;
								// A stored value takes priority. It is set on the parameter only
								// when the expression type is not ExcelReferenced, but it is
								// written to the cell either way.
								if (TryPopInputRangeCurrentValue(xlsRange, out val))
								{
                                    bool isRealParameter = (ExpressionType)GetEntityPropertyQuery.InvokeAndWait(context, parameterRef, "ExpressionType") != ExpressionType.ExcelReferenced;
                                    if (isRealParameter)
									{
                                        SetParameterCommand.InvokeAndWait(context, parameterRef, val.ToString());
                                    }
								}
								else
								{
									// With no stored value, the tree value is converted to the
									// range's unit before it is written, as
									// PushInputValueFromParameter does.
									string xlsUnit = (string)properties["Unit"];
									val = (Quantity)properties["Value"];
									if (!string.IsNullOrEmpty(xlsUnit))
									{
										string quantityName = (string)properties["ValueQuantityName"];
                                        val = val.ConvertUnit(xlsUnit, quantityName);
									}
								}
								ExcelConnection.Instance.QuantityToNamedRange(val, xlsRange.Name);
							}
						}
						var mngt = context.Project.Bind<MSExcelSetupDataObject>(mngtRef);
						var fileData = context.Project.Bind<MSExcelFileDataObject>(fileRef);
						// The file data object is reattached to the setup's events after the
						// writes.
						fileData.ConnectToSetupEvents(mngt);
					}
				}
			}
			finally
			{
				// In finally, so the lock is released and the containers are cleared even when a
				// write throws.
				Dispose();
			}
		}

		#region IEventObserver
		public void Receive(IEvent eventInformation)
		{
			if (eventInformation.Name == "AllUpdatesCompleted")
			{
                var evt = eventInformation as StandardEvent;
				// The command context is carried in the event's "CommandContext" data.
				var context = (IProtectedContext)evt.GetData("CommandContext");
				ProcessAllUpdatesCompleted(context);
			}
		}
		#endregion

		public void Dispose()
		{
			// After Dispose, the next Setup subscribes again and takes a new lock, because
			// _containers is back to null.
			EventManager.FrameworkInstance.Unsubscribe(this);
			if (_containers != null)
			{
				_containers.Clear();
				_containers = null;
			}
			if (_locker != null)
			{
				_locker.Dispose();
				_locker = null;
			}
		}
	}
}
