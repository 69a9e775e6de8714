/*
 * Connects one project container to its Excel workbook and moves values between the workbench tree
 * and named ranges. Init must run first: it stores the container, reads the file's macro settings
 * and activates the workbook, and it returns the file reference that GetOutputValues needs. The
 * three Push methods write input values into named ranges, and UpdateExcel recalculates the
 * workbook. GetOutputValues then reads ranges back into the tree, converting each value to the
 * range's unit. The methods use no lock of their own; they only go through
 * ExcelConnection.Instance, so they depend on whichever workbook was activated last.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using ProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.MSExcel.Core;
using Melmedex.MSExcel.DataModel;
using Melmedex.MSExcel.Queries;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.MSExcel.Commands
{
	internal class ExcelUpdater
	{
        /// <summary>
        /// Set by Init; GetOutputValues lists the MSExcelRange objects of this container.
        /// </summary>
        ProjectSystem.DataContainerReference _container;
		/// <summary>
		/// Stays null unless the file's UseMacro property is true; UpdateExcel passes it to
		/// Calculate, so null means calculating without a macro.
		/// </summary>
		string _macroName;

		internal DataReference Init(IFullContext context, ProjectSystem.DataContainerReference container)
		{
			_container = container;

            DataReference excelSetup = GetExcelSetupQuery.InvokeAndWait(context, _container);
			DataReference file = GetFileInvoker.InvokeAndWait(context, excelSetup);
			// Reset on every Init so that a macro name from an earlier file is not reused when
			// this file has UseMacro set to false.
			_macroName = null;
            using (context.ContainerReadLock(file.Container))
			{
				if ((bool)context.Project.GetProperty(file, "UseMacro"))
				{
					_macroName = (string)context.Project.GetProperty(file, "MacroName");
					if (string.IsNullOrEmpty(_macroName))
					{
						// A file with UseMacro set but a null or empty MacroName fails here,
						// before the workbook is activated.
						throw new UserReadableFailureException(Message.Format("The Macro Name must be not empty for the file {0}.", context.Project.GetProperty(file, "DisplayText")));
					}
				}
			}
			// Runs after the read lock is released, so the lock only covers the property reads.
			ExcelConnection.Instance.ActivateWorkbook(context, file);	// this can throw exception
			return file;
		}

		internal void PushInputValueFromParameter(IFullContext context, DataReference parameter, DataReference xlsRange)
		{
			var properties = GetEntityPropertiesQuery.InvokeAndWait(context, xlsRange);
			bool isOutput = (bool)properties["IsOutput"];
			if (!isOutput)
			{
				string xlsUnit = (string)properties["Unit"];
				var quantity = (Quantity)GetEntityPropertyQuery.InvokeAndWait(context, parameter, "Value");
				// Conversion happens only when the range has a unit; with a null or empty unit the
				// parameter's quantity is written as it is.
				if (!string.IsNullOrEmpty(xlsUnit))
				{
					// The ValueQuantityName is the quantity name of the named range that we defined, while the 
					// associated unit is the xlsUnit. If you modify the ValueQuantityName of the named range, it is
					// harmless as the unit does not change, but changes to the xlsUnit will not be taken into account. You
					// have to modify the tree to take this change into account.
					string quantityName = (string)properties["ValueQuantityName"];
					// The parameter may hold its value in any unit of the quantity, while the cell
					// expects xlsUnit, so the value is converted before it is written.
					quantity = quantity.ConvertUnit(xlsUnit, quantityName);
				}
				ExcelConnection.Instance.QuantityToNamedRange(quantity, xlsRange.Name);
			}
		}

		internal void PushInputValueFromRange(IFullContext context, DataReference xlsRange)
		{
			var properties = GetEntityPropertiesQuery.InvokeAndWait(context, xlsRange);
			bool isOutput = (bool)properties["IsOutput"];
			if (!isOutput)
			{
				// this is input only. No need to check for the unit... it's taken care of in GetEntityPropertiesQuery
				var quantity = (Quantity)properties["Value"];
				// The stored Value is written without a unit conversion.
				ExcelConnection.Instance.QuantityToNamedRange(quantity, xlsRange.Name);
			}
		}

		internal void PushInputValue(IFullContext context, DataReference parameter, DataReference xlsRange, Quantity value)
		{
			var properties = GetEntityPropertiesQuery.InvokeAndWait(context, xlsRange);
			bool isOutput = (bool)properties["IsOutput"];
			if (!isOutput)
			{
				// The parameter is set first and the same value is then written to the cell; for
				// output ranges neither happens.
				SetParameterCommand.InvokeAndWait(context, parameter, value.ToString());
				ExcelConnection.Instance.QuantityToNamedRange(value, xlsRange.Name);
			}
		}

        public static bool IsStopped(IProtectedContext context)
		{
            // Any status other than NotCancelled counts as stopped, whether the run was
            // interrupted or aborted.
            return context.CancellationStatus != CommandCancellationStatus.NotCancelled;
		}

		internal bool GetOutputValues(IFullContext context, DataReference file, List<string> errors)
		{
			// The reference list is taken under the read lock and walked after the lock is
			// released.
			ReadOnlyCollection<DataReference> xlsRangeRefs;
			using (context.ContainerReadLock(_container))
			{
                xlsRangeRefs = context.Project.GetDataReferencesByType(_container, "MSExcelRange");
			}
			foreach (var xlsRange in xlsRangeRefs)
			{
				var properties = GetEntityPropertiesQuery.InvokeAndWait(context, xlsRange);
				bool isPublished = (bool)properties["IsPublished"];
				// Published inputs are skipped, because their values come from parameters;
				// published outputs and every unpublished range are read.
				if (isPublished && !(bool)properties["IsOutput"])
				{
					continue;
				}

				// Cancellation is checked between Excel calls, and returning true leaves the
				// remaining ranges untouched.
				if (IsStopped(context))
				{
					return true;
				}

				ExcelConnection.Instance.ActivateByNamedRange(xlsRange.Name);

				if (IsStopped(context))
				{
					return true;
				}

				string cellError;
				bool hasError;
                try
                {
                    hasError = ExcelConnection.Instance.CurrentRangeHasError(out cellError);
                }
                catch (UserReadableFailureException ex)
                {
                    // An Error-type failure is published as an event and treated as a cell without
                    // an error, so reading goes on; other message types are rethrown.
                    if (ex.MessageType == MessageType.Error)
                    {
                        context.EventManager.PublishAndWait(MessageExtractor.GetEventForException(ex));
                        hasError = false;
                        cellError = null;
                    }
                    else
                    {
                        throw;
                    }
                }

				if (hasError)
				{
					// A cell error on a published range goes into the caller's list; on an
					// unpublished range it is only reported as an event. In both cases no value is
					// read.
					if (isPublished)
					{
						errors.Add(cellError);
					}
					else
					{ // Inform the user that there is an Excel error, but we still saved the project so that it can be opened again later
                        context.EventManager.PublishAndWait(new StandardMessageEvent(MessageType.Error, "NamedRangeError", "UpdateComponent", cellError));
					}
				}
				else
				{
					if (IsStopped(context))
					{
						return true;
					}

					Quantity val = ExcelConnection.Instance.CurrentRangeToQuantity();
					string xlsUnit = (string)properties["Unit"];
					if (!string.IsNullOrEmpty(xlsUnit))
					{
						string quantityName = (string)properties["ValueQuantityName"];
                        val = val.ConvertUnit(xlsUnit, quantityName);
					}
					else
					{ //Dimensionless
                        // With no unit, only the number is kept and any unit read from the cell is
                        // dropped.
                        val = new Quantity(val.Value);
					}

					var valInTree = (Quantity)properties["Value"];
					// The set command runs only when the value differs from the tree value, so
					// unchanged ranges issue no command.
					if (!valInTree.Equals(val))
                    {
                        SetEntityPropertyCommand.InvokeAndWait(context, xlsRange, "Value", val);
					}
				}
			}
			// False means every range was processed without being cancelled.
			return false;
		}

		internal void UpdateExcel()
		{
			ExcelConnection.Instance.Calculate(_macroName);
		}
	}
}
