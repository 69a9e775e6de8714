/*
 * Builds the cells and tree rows for the detail area of the table model. One method yields the row
 * cells for a data variable, another does the same for a qualifier, and a third yields extra Scale
 * and Offset rows for each dependent variable of a tabular property. All three are lazy iterators,
 * so no binding, query or lock suspension runs until the caller enumerates them. Variable rows and
 * Scale/Offset rows place their cells in the same four positions: value, unit, filler, and either
 * a parameterized flag or another filler. Qualifier rows give two cells. Access and colour follow
 * the model's IsReadOnly, the parameterized state, and whether the owning container is an
 * unsuppressed Engineering Data container.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using DataSpecs = Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.Gui.Models
{
	/// <summary>
	/// A table model for the detail area of the MatDetail table.
	/// </summary>
	public partial class DetailModel : TreeTableModel
	{
		/// <summary>
		/// Yields exactly four cells for a variable row. The value cell's form is chosen by
		/// testing, in order, whether there is exactly one datum, whether its value is undefined,
		/// whether validation fails, and whether its unit differs from the displayed unit.
		/// </summary>
		private IEnumerable<TableCellInfo> GetVariableCells(IQueryContext context, SelectionTag tag)
		{
			IDataVariable var = context.Project.TryBind<IDataVariable>(tag.VariableDataReference);

			bool isParameterized = Util.IsParameterized(context, var);
			// A parameterized variable gets read-only value and unit cells even when the model
			// itself is editable.
			bool readOnly = isParameterized || this.IsReadOnly;

			IDatum datum = null;
			// Only a variable with exactly one datum has a single value to show. Zero datums or
			// two or more fall to the empty-value branch further down.
			if (var.DatumColl.Count == 1)
			{
				datum = var.GetConvertedDatum(0, string.Empty);
			}
			
			string displayedUnit = UnitUtil.GetVariableDisplayedUnit(context, var);
			
			DataSpecs.QuantitySpec valSpec = new Melmedex.Core.DataSpecs.QuantitySpec();
			valSpec.Access = readOnly ? DataSpecs.SpecAccess.ReadOnly : DataSpecs.SpecAccess.ReadWrite;
			TableCellInfo cell = null;
			// Empty filler cell. The same instance can be yielded in up to three positions of one
			// row.
			TableCellInfo valCell = Util.NewEmptyReadOnlyCell(tag);
			if(!this.IsReadOnly)
					valCell.BackColor = TableView.ReadWriteCellColor;
			
			if (datum != null)
			{
				string validationError = null;
				// Check for undefined value
				if (Melmedex.EngineeringData.Core.Util.IsUndefinedValue(datum.Value))
				{
					cell = new TableCellInfo(valSpec, string.Empty);
                    cell.BackColor = TableView.UnderdefinedColor;
					cell.Tag = tag;
					yield return cell;
				}
				// Check for invalid quantity value
				else if (!Commands.ValidationUtil.GetValidation(context, tag.VariableDataReference, out validationError))
				{
					cell = new TableCellInfo(valSpec, datum.Value.ToString(CultureInfo.InvariantCulture));
					cell.EditText = datum.Value.ToString(CultureInfo.InvariantCulture);
                    cell.BackColor = TableView.UnderdefinedColor;
					cell.Tag = tag;
					yield return cell;
				}
				// Convert to the displayed unit
				else if (displayedUnit != datum.Unit)
				{
					// Conversion uses the variable's quantity type. Both display text and edit
					// text carry the converted number, so an edit starts from the value in the
					// displayed unit.
					double displayedValue = datum.GetConvertedDatum(displayedUnit, var.QuantityType).Value;
					cell = new TableCellInfo(valSpec, displayedValue.ToString(CultureInfo.InvariantCulture));
					cell.EditText = displayedValue.ToString(CultureInfo.InvariantCulture);
					cell.Tag = tag;
					if(!readOnly)
						cell.BackColor = TableView.ReadWriteCellColor;
					yield return cell;
				}
				else
				{
					cell = new TableCellInfo(valSpec, datum.Value.ToString(CultureInfo.InvariantCulture));
					cell.EditText = datum.Value.ToString(CultureInfo.InvariantCulture);
					cell.Tag = tag;
					if(!readOnly)
						cell.BackColor = TableView.ReadWriteCellColor;
					yield return cell;
				}

				// The unit cell is built the same way for all four value branches. An empty unit
				// in an editable row gets the read-write colour.
				TableCellInfo unitCell = UnitUtil.CreateUnitCell(context, var, readOnly);
				unitCell.Tag = tag;
				if (unitCell.DisplayText == string.Empty && !readOnly)
					unitCell.BackColor = TableView.ReadWriteCellColor;
				yield return unitCell;
			}
			else
			{
				cell = new TableCellInfo(valSpec, string.Empty);
				// With zero datums, the cell is coloured as undefined. With two or more, the
				// shared value spec is set to read-only, and the cell gets the read-write colour
				// only when the row is otherwise editable.
				if (var.DatumColl.Count == 0)
				{
					cell.BackColor = TableView.UnderdefinedColor;
				}
				else
				{
					valSpec.Access = DataSpecs.SpecAccess.ReadOnly;
					if (!readOnly)
						cell.BackColor = TableView.ReadWriteCellColor;
				}
				cell.Tag = tag;
				yield return cell;

				// Zero datums still get a real unit cell. With several datums, the unit position
				// gets the filler cell instead.
				if (var.DatumColl.Count == 0)
				{
					cell = UnitUtil.CreateUnitCell(context, var, readOnly);
					if (cell.DisplayText == string.Empty && !readOnly)
						cell.BackColor = TableView.ReadWriteCellColor;
				}
				else
				{
					cell = valCell;
				}
				cell.Tag = tag;
				yield return cell;
			}

			// The third position is always the filler.
			yield return valCell;

			bool suppressed = Commands.Util.IsEntitySuppressed(CurrentContext.AsQueryContext, tag.PropertyDataDataReference, true);
            // The check box appears only when the property data is not suppressed and its
            // container type matches the Engineering Data addin string exactly. Otherwise, the
            // fourth position is another filler.
            bool valueIsEditable = !suppressed && context.Project.GetContainerType(tag.PropertyDataDataReference.Container) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
            if (valueIsEditable)
			{
                DataSpecs.BooleanSpec booleanEditSpec = new DataSpecs.BooleanSpec();
                // Access follows only the model's IsReadOnly and not isParameterized, so the flag
                // stays editable while the value cells are locked by parameterization.
                booleanEditSpec.Access = this.IsReadOnly ? DataSpecs.SpecAccess.ReadOnly : DataSpecs.SpecAccess.ReadWrite;
				cell = new TableCellInfo(booleanEditSpec, isParameterized.ToString());
                if (isParameterized)
					cell.ToolTipText = Locale.IsParameterized;
				else
					cell.ToolTipText = Locale.IsNotParameterized;
				cell.Tag = tag;
				if(!this.IsReadOnly)
					cell.BackColor = TableView.ReadWriteCellColor;
				yield return cell;
			}
			else
			{
				yield return valCell;
			}
		}

		/// <summary>
		/// Yields two cells for a qualifier row: the qualification editor and an empty filler.
		/// </summary>
		private IEnumerable<TableCellInfo> GetQualifierCells(SelectionTag tag, IQualifier qualifier)
		{
			TableCellInfo cell = null;
			bool validValue = false;
            // "Number of Terms" gets an integer editor. validValue is set true, colouring the cell
            // as undefined, when the text is not an integer or falls outside 1 to 100. For
            // example, "0" and "abc" are flagged, while "50" is not.
            if (qualifier.Name == "Number of Terms")
			{
				DataSpecs.IntegerSpec<int> valSpec = new DataSpecs.IntegerSpec<int>();
				// This spec is read-write even when the model is read-only.
				valSpec.Access = DataSpecs.SpecAccess.ReadWrite;
				int value;
				if (int.TryParse(qualifier.Qualification, out value))
				{
					cell = new TableCellInfo(valSpec, qualifier.Qualification);
					if (value < 1 || value > 100)
					{
						validValue = true;
					}
				}
				else
				{
					cell = new TableCellInfo(valSpec, qualifier.Qualification);
					validValue = true;
				}					
			}
			else if (qualifier.QualificationOptions.Count <= 1)
			{
				// With zero or one option there is nothing to pick, so the qualification is shown
				// through the text constructor rather than as an option list.
				cell = new TableCellInfo(qualifier.Qualification, true);
			}
			else
			{
				DataSpecs.OptionSpec valSpec = new Melmedex.Core.DataSpecs.OptionSpec();
				valSpec.IsMultiSelect = false;
				valSpec.Access = this.IsReadOnly ? DataSpecs.SpecAccess.ReadOnly : DataSpecs.SpecAccess.ReadWrite;
				List<string> localOptionsList = new List<string>();
				List<string> localOptionLabel = new List<string>();

				// Option values keep the raw strings while the labels are localized. The shown
				// text is the localized name of the current qualification.
				foreach (var item in qualifier.QualificationOptions)
				{
					localOptionLabel.Add(Locale.GetQualifierName(item.ToString()));
					localOptionsList.Add(item.ToString());
				}
				valSpec.Options = localOptionsList.ToArray();
				valSpec.OptionLabels = localOptionLabel.ToArray();

				cell = new TableCellInfo(valSpec, Locale.GetQualifierName(qualifier.Qualification));
			}
			cell.Tag = tag;
			if(!this.IsReadOnly)
				cell.BackColor = TableView.ReadWriteCellColor;
			// Checked after the read-write colour, so the undefined colour wins.
			if (validValue)
				cell.BackColor = TableView.UnderdefinedColor;
			yield return cell;

			cell = Util.NewEmptyReadOnlyCell(tag);
			if (!this.IsReadOnly)
				cell.BackColor = TableView.ReadWriteCellColor;
			yield return cell;
		}

		/// <summary>
		/// Yields a Scale row and an Offset row per dependent variable. Rows are produced only for
		/// table-type property data with more than one table row and at least one dependent;
		/// otherwise nothing is yielded.
		/// </summary>
		private IEnumerable<TreeNodeInfo> GetPropertyNodes(IQueryContext context, SelectionTag tag)
		{
			// There is currently no eligible variables for material properties
			// so we're adding rows corresponding to the table editor for variables
			DataReference propertyDataReference = tag.PropertyDataDataReference;
            IVariableTable variableTable = context.Project.Bind<IVariableTable>(propertyDataReference);
            if (variableTable.RowsCount > 1 &&
                variableTable.Dependents.Count > 0 &&
                Util.IsTableTypePropertyData(variableTable))
            {
                // The following call is required to initialize the various containers.
                context.Project.Bind<ITabularData>(tag.PropertyDataReference);

                // Add the Scale and Offset rows for each dependant variable
                for (int index = 0; index < variableTable.Dependents.Count; ++index)
				{
					IDataVariable variable = variableTable.Dependents.Get(index);
                    DataReference dataReference = DataModel.Addin.GetVariableDataReference(variable);
					
					// The selection type in the tag sets this Scale row apart from the Offset row
					// built below for the same variable reference.
					SelectionTag nodeTag = new SelectionTag(CurrentContext.AsCommandContext, tag, dataReference, SelectionTag.ESelectionType.DependentVariable);
					TreeNodeInfo node = new TreeNodeInfo(nodeTag, "");
					node.ReadOnly = true;
					node.BackColor = TableView.ReadWriteCellColor;
					// With one dependent, the label is just the localized word. With several, it
					// is prefixed with the variable's localized name and a colon.
					if(variableTable.Dependents.Count==1)
					{
						node.DisplayText = Locale.Scale;
					}
					else
					{
						node.DisplayText = Locale.GetVariableName(variable.Name) + ": " + Locale.Scale;
					}
					
					DataSpecs.RealSpec<double> numSpec = new Melmedex.Core.DataSpecs.RealSpec<double>();

                    bool parameterized = false;
                    // If LockHelper.SuspendLocks is not used, a deadlock situation will occur here
                    using (LockHelper.SuspendLocks(context))
                    {
                        parameterized = Melmedex.ParameterManager.Queries.IsEntityPropertyParameterizedQuery.InvokeAndWait(context, dataReference, "Scale");
                    }

					// The Scale value is read-only in this row; only the parameterized flag can be
					// made editable.
					numSpec.Access = DataSpecs.SpecAccess.ReadOnly;
					List<TableCellInfo> cells = new List<TableCellInfo>(3);
					cells.Add(new TableCellInfo(numSpec, variable.Scale.ToString(CultureInfo.InvariantCulture)));
					cells[0].Tag = nodeTag;
					cells[0].BackColor = TableView.ReadOnlyCellColor;

					TableCellInfo unitsCell = Util.NewEmptyReadOnlyCell(nodeTag);
					unitsCell.BackColor = TableView.ReadOnlyCellColor;
					// The same empty units cell fills both the unit and the filler positions. The
					// list then grows past its initial capacity of three to hold four cells.
					cells.Add(unitsCell);

					cells.Add(unitsCell);

					// Suppression and container type depend only on the property reference, so
					// every dependent in the loop gets the same answer.
					bool suppressed = Commands.Util.IsEntitySuppressed(CurrentContext.AsQueryContext, propertyDataReference, true);
                    bool valueIsEditable = !suppressed && context.Project.GetContainerType(propertyDataReference.Container) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
					if (valueIsEditable)
					{
                        DataSpecs.BooleanSpec booleanEditSpec = new DataSpecs.BooleanSpec();							
                        cells.Add(new TableCellInfo(booleanEditSpec, parameterized.ToString()));
						if (parameterized)
							cells[3].ToolTipText = Locale.IsParameterized;
						else
							cells[3].ToolTipText = Locale.IsNotParameterized;
						cells[3].Tag = nodeTag;
						
						// cells[3] is the check box just added, and its access follows the model's
						// IsReadOnly.
						if (this.IsReadOnly)
							cells[3].Spec.Access = DataSpecs.SpecAccess.ReadOnly;
						else
						{
							cells[3].Spec.Access = DataSpecs.SpecAccess.ReadWrite;
							cells[3].BackColor = TableView.ReadWriteCellColor;
						}
					}
					else
					{
						cells.Add(unitsCell);
					}

					node.Cells = cells;
					if (!this.IsReadOnly)
						node.BackColor = TableView.ReadWriteCellColor;
					yield return node;

					SelectionTag offsetNodeTag = new SelectionTag(CurrentContext.AsCommandContext, tag, dataReference, SelectionTag.ESelectionType.IndependentVariableOffset);
					TreeNodeInfo offsetNode = new TreeNodeInfo(offsetNodeTag, "");
					offsetNode.ReadOnly = true;
					offsetNode.BackColor = TableView.ReadWriteCellColor;
					if (variableTable.Dependents.Count == 1)
					{
						offsetNode.DisplayText = Locale.OffsetLabel;
					}
					else
					{
						offsetNode.DisplayText = Locale.GetVariableName(variable.Name) + ": " + Locale.OffsetLabel;
					}

					DataSpecs.RealSpec<double> offsetSpec = new Melmedex.Core.DataSpecs.RealSpec<double>();
					bool offsetParameterized = false;
					using (LockHelper.SuspendLocks(CurrentContext.AsQueryContext))
					{
						offsetParameterized = Melmedex.ParameterManager.Queries.IsEntityPropertyParameterizedQuery.InvokeAndWait(context, dataReference, "Offset");
					}

					offsetSpec.Access = DataSpecs.SpecAccess.ReadOnly;
					List<TableCellInfo> offsetCells = new List<TableCellInfo>(3);

					TableCellInfo offsetUnitsCell = Util.NewEmptyReadOnlyCell(offsetNodeTag);
					offsetUnitsCell.BackColor = TableView.ReadOnlyCellColor;
					string independentUnit = UnitUtil.GetVariableDisplayedUnit(context, variable);

					// An empty unit or the "[undefval]" marker skips conversion, and the raw
					// offset is shown with an empty unit cell. Otherwise, the offset is converted
					// to the displayed unit, and that unit is shown as read-only text.
					if (!string.IsNullOrEmpty(independentUnit) && independentUnit != "[undefval]")
					{
						offsetCells.Add(new TableCellInfo(offsetSpec, variable.Offset.GetConvertedOffsetDatum(independentUnit, variable.QuantityType).Value.ToString(CultureInfo.InvariantCulture)));
						offsetCells[0].Tag = offsetNodeTag;
						offsetCells[0].BackColor = TableView.ReadOnlyCellColor;

						var independentUnitsSpec = new Melmedex.Core.DataSpecs.StringSpec();
						independentUnitsSpec.Access = DataSpecs.SpecAccess.ReadOnly;
						offsetCells.Add(new TableCellInfo(independentUnitsSpec, independentUnit));
						offsetCells[1].Tag = offsetNodeTag;
						offsetCells[1].BackColor = TableView.ReadOnlyCellColor;
					}
					else
					{
						offsetCells.Add(new TableCellInfo(offsetSpec, variable.Offset.Value.ToString(CultureInfo.InvariantCulture)));
						offsetCells[0].Tag = offsetNodeTag;
						offsetCells[0].BackColor = TableView.ReadOnlyCellColor;

						offsetCells.Add(offsetUnitsCell);
					}

					// The third position is the empty filler, as in the Scale row.
					offsetCells.Add(offsetUnitsCell);

					// Reuses the editability computed for the Scale row of the same dependent, so
					// both rows show or hide the check box together.
					if (valueIsEditable)
					{
                        DataSpecs.BooleanSpec booleanEditSpec = new DataSpecs.BooleanSpec();
						offsetCells.Add(new TableCellInfo(booleanEditSpec, offsetParameterized.ToString()));
						if (offsetParameterized)
							offsetCells[3].ToolTipText = Locale.IsParameterized;
						else
							offsetCells[3].ToolTipText = Locale.IsNotParameterized;

						if (this.IsReadOnly)
							offsetCells[3].Spec.Access = DataSpecs.SpecAccess.ReadOnly;
						else
						{
							offsetCells[3].Spec.Access = DataSpecs.SpecAccess.ReadWrite;
							offsetCells[3].BackColor = TableView.ReadWriteCellColor;
						}
						offsetCells[3].Tag = offsetNodeTag;
					}
					else
					{
						offsetCells.Add(offsetUnitsCell);
					}

					offsetNode.Cells = offsetCells;
					if (!this.IsReadOnly)
						offsetNode.BackColor = TableView.ReadWriteCellColor;
					yield return offsetNode;
				}
			}
		}
	}
}
