using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.MSExcel.Core;
using Melmedex.MSExcel.DataModel;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Data;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.MSExcel.ExcelDriver;
using Melviren.MSExcel.ExcelDriver;
using Melmedex.MSExcel.Queries;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Messaging;
using Melmedex.Core.Events;

namespace Melmedex.MSExcel.Commands
{
	/// <summary>
	/// Builds or refreshes MSExcelRange entities from detected named ranges and gathers a
	/// per-category report of the ranges that were rejected.
	/// </summary>
	internal static class EntityCreator
	{
		/// <summary>
		/// Creates workbook MS Excel range entities given a list of XLS ranges, an XLS file data reference and a unit system name.
		/// </summary>
		/// <param name="context">The command context.</param>
		/// <param name="container">The project container object.</param>
		/// <param name="cellRanges">The list of XLS ranges.</param>
		/// <param name="file">The XLS file reference.</param>
		/// <param name="unitSystem">The unit system name.</param>
		/// <param name="errorOrWarningMessage">If there was an error or warning, return the error or warning message.</param>
		/// <returns><c>True</c> if at least one range is created, <c>false</c> if not.</returns>
		public static bool CreateExcelRanges(IProtectedContext context,
			DataObjectContainer container,
			IList<ExcelNamedRange> cellRanges,
			DataReference file,
			string unitSystem,
			out string errorOrWarningMessage)
		{
			// An empty list returns false with only the no-range message; none of the
			// report-building below runs.
			if (!cellRanges.Any())
			{
				errorOrWarningMessage = Constants.StrNoRangeErrorMessage;
				return false;
			}

			bool result = false;
			// Only ranges still in the Detected state are processed. A range that fails here has
			// its State changed, so the reporting loop below picks it up.
			foreach (ExcelNamedRange cr in cellRanges.Where(cr => cr.State == FilterState.NamedRangeDetected))
			{
				Quantity quantity;
				// A false return means the name could not be resolved in the workbook. A null
				// quantity means it resolved to a value of an unsupported type.
				bool nameExists = ExcelConnection.Instance.NamedRangeToQuantity(cr.Name, out quantity);
				if (!nameExists)
				{
					cr.State = FilterState.NamedRangeCannotBeActivated;
					continue;
				}

				if (quantity == null)
				{
					cr.State = FilterState.NamedRangeTypeNotSupported;
					continue;
				}

				// test whether the range has already been created
				MSExcelRangeDataObject range;
				// An existing entity is reused. Its current ValueQuantityName then decides whether
				// the parameter has to be republished.
				if (!container.TryGetDataObject(new TypeNamePair("MSExcelRange", cr.Name), out range))
				{
					range = new MSExcelRangeDataObject(cr.Name, container);
					range.DisplayText = cr.Name;
				}
				// Set as soon as one range gets past both checks, even if later steps for that
				// range take another path.
				result = true;
				Dictionary<string, object> properties = new Dictionary<string, object>(5);
				properties.Add("CellRange", cr.Address);
				properties.Add("ExcelFile", file);
				string valueQuantityName = string.Empty;
				try
				{
					var quantityNames = UnitsManager.GetQuantityNamesForUnit(quantity.Unit);
					if (quantityNames.Count == 0)
					{
						// dimensionless unit
						valueQuantityName = "Dimensionless";
						properties.Add("ValueQuantityName", "Dimensionless");
						properties.Add("Unit", null);
					}
					else
					{
						// The entity's current quantity name is kept when it still fits the unit,
						// so re-importing does not change the parameter type. Otherwise the first
						// candidate is taken.
						if (!quantityNames.Contains(range.ValueQuantityName))
						{
							valueQuantityName = quantityNames[0];
							properties.Add("ValueQuantityName", valueQuantityName);
							if ("Dimensionless" == valueQuantityName)
							{
								properties.Add("Unit", null);
							}
						}
						else
						{
							valueQuantityName = range.ValueQuantityName;
						}
					}
				}
				catch(UnitsManagerException)
				{
					//The unit is not in the Workbench database. Even if the user has corrected the underlying XLS
					//data, the unit may still not be recognized. 
					//In that case we set the tree view unit to be the same unit as what the user used in the spreadsheet.
					properties.Add("Unit", quantity.Unit);
					properties.Add("ValueQuantityName", null);
					valueQuantityName = null;
				}
				// A unit that is already set (dimensionless or unknown) skips the reduction to the
				// unit system. When the reduction fails, the spreadsheet unit is kept unchanged.
				if (!properties.ContainsKey("Unit") && quantity.Unit != null)
				{
					string rangeUnit = quantity.Unit;
					try
					{
						rangeUnit = UnitsManager.ReduceUnitStringForUnitSystem(rangeUnit, valueQuantityName, unitSystem);
						quantity = new Quantity(quantity.Value, rangeUnit);
					}
					catch (UnitsManagerException)
					{
						//The unit is not in the Workbench database. Even if the user has corrected the underlying XLS
						//data, the unit may still not be recognized. 
						//In that case we set the tree view unit to be the same unit as what the user used in the spreadsheet.
					}
					properties.Add("Unit", rangeUnit);
				}

				// Unpublished ranges keep their value on the entity and clear range.Value first,
				// so no stale value survives before SetProperties.
				if (!range.IsPublished)
				{
					//If the range is not yet published, we store the value on the component.
					//It will be stored on the parameter when it is published into the design point.
					properties.Add("Value", quantity);
					range.Value = null;
					range.SetProperties(properties);
					continue;
				}

				// A changed quantity name changes the parameter type. Unpublish, update and
				// republish in that order so observers see the new type. IsOutput is captured
				// first because it must be restored on republish.
				if (valueQuantityName != range.ValueQuantityName)
				{
					// publish/unpublish to notify observers of new quantity name
					bool isOutput = range.IsOutput;
					// parameter has changed type; create new one
					using (container.SuspendLock())
					{
						UnpublishParameterInvoker.InvokeAndWait(context, file, range.GetDataReference());
					}
					properties.Add("Value", quantity);
					range.Value = null; // don't save this value until it's published
					range.SetProperties(properties);
					using (container.SuspendLock())
					{
						PublishParameterInvoker.InvokeAndWait(context, file, range.GetDataReference(), isOutput);
					}
					continue;
				}

				// We do not want to update the value of an input parameter if the base design point is active.
				// The value is taken from the parameter. More info: MX-1193: Off-Design Point Operation--Import Excel Active Ranges Error.
				if (!range.IsOutput)
				{
					if (context.Project.FileManager.IsBaseDesignPointActive())
					{
						using (container.SuspendLock())
						{
							DataReference parameterRef = GetParameterInvoker.InvokeAndWait(context, range.GetDataReference());
							// Parameters whose expression is ExcelReferenced are skipped; only
							// parameters with their own expression receive the spreadsheet value.
							bool isRealParameter = (ExpressionType)GetEntityPropertyQuery.InvokeAndWait(context, parameterRef, "ExpressionType") != ExpressionType.ExcelReferenced;							
							if (isRealParameter)
							{
                                SetParameterCommand.InvokeAndWait(context, parameterRef, quantity.ToString());
							}							
						}
					}
					else
					{
						//UADP execute: UADP execute is a read-only wrapper of the existing CURRENT design point. 
						//One could consider it a copy of the current design point, but in fact it just wraps it.
						//The problem is when an Excel named range is bound to a parameter.
						//The Excel named range is always bound to a parameter in the current design point, hence in UADP execute.
						//The user should be able to change it in the Excel worksheet and not have that change be erased on update.
						//So to avoid an unwanted unchanged save of the document or change of the value, 
						//when there is a change of an Excel named range in UADP execute,
						//we store it in a dictionary (of named range as a key, and named range value as a value), to be invoked after.
						Singleton<ExcelUserControlLockerDuringUADPCommand>.Instance.PushInputRangeCurrentValue(range.GetDataReference(), quantity);
					}

				}
				range.SetProperties(properties);
			}

			StringBuilder sb = new StringBuilder();
			if (!result)
			{
				sb.AppendLine(Constants.StrNoRangeErrorMessage);
				sb.AppendLine();
			}
			List<string> invalidNames = new List<string>();
			List<string> blankCells = new List<string>();
			List<string> tooManyFilledCells = new List<string>();
			List<string> addressError = new List<string>();
			List<string> activateError = new List<string>();
			List<string> typeError = new List<string>();
			foreach (ExcelNamedRange cr in cellRanges)
			{
				switch (cr.State)
				{
					case FilterState.NamedRangeNotPrefixed:
						invalidNames.Add(cr.Name);
						break;
					case FilterState.NamedRangeCellCount0:
						blankCells.Add(cr.Name);
						break;
					case FilterState.NamedRangeCellCountGreaterThan2:
						tooManyFilledCells.Add(cr.Name);
						break;
					case FilterState.NamedRangeAddressError:
						addressError.Add(cr.Name);
						break;
					case FilterState.NamedRangeCannotBeActivated:
						activateError.Add(cr.Name);
						break;
					case FilterState.NamedRangeTypeNotSupported:
						typeError.Add(cr.Name);
						break;
				}
			}
			// Naming and cell-count problems count as errors only when nothing was created.
			// Address, activation and type problems always count.
			int numErrors = addressError.Count + activateError.Count + typeError.Count;
			if (!result)
			{
				numErrors += invalidNames.Count + blankCells.Count + tooManyFilledCells.Count;
			}
			if (numErrors >= 1)
			{
				if (numErrors == 1)
				{
					sb.AppendLine(Message.Format("One invalid Named Range has been found in the workbook."));
				}
				else
				{
					sb.AppendLine(Message.Format("{0} invalid Named Ranges have been found in the workbook.", numErrors));
				}
				// If zero MSExcelRanges were created.
				if (!result)
				{
					AppendMessageToStringBuilder(sb, invalidNames, Message.MarkAsTranslatable("{0} is not prefixed with the Named Range Key."), Message.MarkAsTranslatable("The following named ranges are not prefixed with the Named Range Key:"));
					AppendMessageToStringBuilder(sb, blankCells, Message.MarkAsTranslatable("{0} contains only empty cell(s)."), Message.MarkAsTranslatable("The following named ranges contain only empty cell(s):"));
					AppendMessageToStringBuilder(sb, tooManyFilledCells, Message.MarkAsTranslatable("{0} contains more than two filled cells."), Message.MarkAsTranslatable("The following named ranges contain more than two filled cells:"));
				}
				AppendMessageToStringBuilder(sb, addressError, Message.MarkAsTranslatable("The address of {0} is invalid."), Message.MarkAsTranslatable("The following named ranges have an invalid address:"));
				AppendMessageToStringBuilder(sb, activateError, Message.MarkAsTranslatable("{0} can't be activated."), Message.MarkAsTranslatable("The following named ranges can't be activated:"));
				AppendMessageToStringBuilder(sb, typeError, Message.MarkAsTranslatable("{0} contains a value of an unsupported type."), Message.MarkAsTranslatable("The following named ranges contain values of unsupported types:"));
			}
			errorOrWarningMessage = sb.ToString();
			return result;
		}
		/// <summary>
		/// Lists one name with the singular message, or several names comma-separated after the
		/// plural heading. Example: the names A, B, C give "A, B, C." on the line after the
		/// heading.
		/// </summary>
		private static void AppendMessageToStringBuilder(StringBuilder sb, IList<string> names, string singularMessage, string pluralMessage)
		{
			if (names == null || names.Count == 0)
			{
				return;
			}
			if (names.Count == 1)
			{
				sb.AppendLine(Message.Format(singularMessage, names[0]));
				return;
			}
			sb.AppendLine(Message.Format(pluralMessage));
			sb.Append(names[0]);
			foreach (string name in names.Skip(1))
			{
				sb.AppendFormat(", {0}", name);
			}
			sb.AppendLine(".");
		}
	}
}
