/*
 * Builds the cells of the detail tree table's rows for material properties, property data and
 * tabular data, and adds an extra experimental data child node under response function data. Each
 * cell method is an iterator that yields four cells per row in a fixed column order: a value or
 * table cell, a unit cell, a suppression cell and a parameter cell, with empty read-only cells
 * filling unused columns. All of them share the model's IsReadOnly flag, which decides whether
 * cells get the read-write background. The suppression cells also set the strike-out font on the
 * row's node, so that change happens only when a caller enumerates that far.
 */
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.EngineeringData.Material;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// Summary description for DetailModel.
    /// </summary>
    public partial class DetailModel : TreeTableModel
    {
        /// <summary>
        /// Creates the experimental data node shown below a response function property data.
        /// </summary>
        private IEnumerable<TreeNodeInfo> CreateExperimentalDataNodes(SelectionTag selectionTag)
        {
            // A null tag gives an empty sequence, so no experimental data node is added.
            if ((object)selectionTag == null)
                yield break;

            DataReference propertyDataDataReference = selectionTag.PropertyDataDataReference;
            // Only property data whose name starts with "Response Function" gets the child node;
            // any other data yields nothing.
            if ((object)propertyDataDataReference != null && propertyDataDataReference.Name.StartsWith("Response Function"))
            {
                // Reuses the parent selection's references and qualifier collection but switches
                // the selection type to ColumnTable.
                SelectionTag tableTag = new SelectionTag(CurrentContext.AsCommandContext, selectionTag.PropertyDataReference, selectionTag.PropertyDataDataReference, selectionTag.QualifierColl, SelectionTag.ESelectionType.ColumnTable);
                TreeNodeInfo cell = new TreeNodeInfo(new DataReferenceSpec(), tableTag, "MaterialPropertyData24x16", string.Empty);
                cell.ReadOnly = true;
                ((TableCellInfo)cell).BackColor = TableView.ReadWriteCellColor;
                ((TableCellInfo)cell).DisplayText = Locale.GetTypeName("Experimental Data");
                cell.NodeImage = "MaterialPropertyData16x16";
                // The appendix cells are built from the new node and the ColumnTable tag, not from
                // the parent's tag.
                cell.Cells = CreateAppendixCells(cell, CurrentContext.AsCommandContext, tableTag);
                yield return cell;
            }
        }

        /// <summary>
        /// Creates the cells of a material property row.
        /// </summary>
        private IEnumerable<TableCellInfo> CreatePropertyCells(TreeNodeInfo node, IQueryContext context, object tag, bool showSuppressionAndParameterCells)
        {
            // One filler cell instance is yielded for every unused column, so any later change to
            // this object shows in all of those positions.
            TableCellInfo cell = Util.NewEmptyReadOnlyCell(tag);
            if (!this.IsReadOnly)
            {
                cell.BackColor = TableView.ReadWriteCellColor;
            }
            yield return cell;
            // The first two columns of a property row are always fillers.
            yield return cell;

            // A suppression cell is shown only when the caller asks for it and no data of this
            // property has a parameterized variable.
            if (showSuppressionAndParameterCells)
            {
                bool foundParametricVariable = false;
                // Precondition: the tag must be a SelectionTag, because the `as` cast is
                // dereferenced directly.
                DataReference propertyDataRef = (tag as SelectionTag).PropertyDataReference;
                IMaterialProperty materialProperty = context.Project.Bind<IMaterialProperty>(propertyDataRef);

                // Searches every data of the property and stops at the first parameterized
                // variable; the inner break only leaves the variable loop, and the check below
                // then leaves the outer loop.
                foreach (IMaterialPropertyData materialPropertyData in materialProperty.MaterialPropertyDatas)
                {
                    foreach (IDataVariable variable in materialPropertyData.Variables)
                    {
                        if (Util.IsParameterized(CurrentContext.AsQueryContext, variable))
                        {
                            foundParametricVariable = true;
                            break;
                        }
                    }

                    if (foundParametricVariable)
                        break;
                }

                if (!foundParametricVariable)
                {
                    bool suppressed = Melmedex.EngineeringData.Commands.Util.IsEntitySuppressed(
                        CurrentContext.AsQueryContext,
                        (tag as SelectionTag).PropertyDataReference,
                        true);

                    // The cell value is the text of the boolean, "True" or "False".
                    TableCellInfo scel = new TableCellInfo(_specSuppression, suppressed.ToString());
                    scel.ToolTipText = suppressed ? Locale.SuppressedCell : Locale.UnsuppressedCell;
                    scel.Tag = tag;
                    if (!this.IsReadOnly)
                    {
                        scel.BackColor = TableView.ReadWriteCellColor;
                    }
                    ((TableCellInfo)node).FontStrikeOut = suppressed;
                    // The node's strike-out font was set just above as a side effect of reaching
                    // this cell.
                    yield return scel;
                }
                else
                {
                    yield return cell;
                }
            }
            else
            {
                yield return cell;
            }

            // The last column of a property row is always a filler.
            yield return cell;
        }

        /// <summary>
        /// Creates the cells of a row whose data are shown as a table.
        /// </summary>
        private IEnumerable<TableCellInfo> CreateTableCells(object tag)
        {
            TableCellInfo cell = Util.NewEmptyReadOnlyCell(tag);
            if (!this.IsReadOnly)
            {
                cell.BackColor = TableView.ReadWriteCellColor;
            }

            // The table cell takes the first column; the three columns after it are fillers.
            TableCellInfo tableCell = new TableCellInfo(Locale.Table, true);
            tableCell.Image = Addin.Images["TabularData16x16"];
            tableCell.Tag = tag;
            if (!this.IsReadOnly)
            {
                tableCell.BackColor = TableView.ReadWriteCellColor;
            }
            yield return tableCell;
            yield return cell;
            yield return cell;
            yield return cell;
        }

        /// <summary>
        /// Creates the cells of a material property data row.
        /// </summary>
        private IEnumerable<TableCellInfo> CreatePropertyDataCells(TreeNodeInfo node, IQueryContext context, object tag, bool showSuppressionAndParameterCells)
        {
            // Precondition: the tag must be a SelectionTag holding the property data reference.
            DataReference propertyDataDataRef = (tag as SelectionTag).PropertyDataDataReference;
            TableCellInfo cell = null;
            TableCellInfo emptyCell = Util.NewEmptyReadOnlyCell(tag);
            if (!this.IsReadOnly)
            {
                emptyCell.BackColor = TableView.ReadWriteCellColor;
            }

            IMaterialPropertyData propertyData = context.Project.Bind<IMaterialPropertyData>(propertyDataDataRef);
            bool parameterized = false;
            bool parameterEditable;
            // The parameter check box can be edited only when the container is editable, is the
            // project's container, and a slave cell is not being viewed; any other combination
            // makes it query-only.
            if (Util.IsEDContainerEditable(context, propertyDataDataRef.Container))
            {
                if (Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(CurrentContext.AsQueryContext, propertyDataDataRef.Container))
                {
                    parameterEditable = !EditEngineeringData.IsViewingSlaveEDCell;
                }
                else
                {
                    parameterEditable = false;
                }
            }
            else
            {
                parameterEditable = false;
            }

            // Tabular-only data shows a multi-dependent cell and an empty unit column, and it
            // never gets the parameter cell, because the check near the end requires the data not
            // to be tabular-only.
            bool tabularOnly = Melmedex.EngineeringData.Core.Util.ShowAsTabularDataOnly(propertyData);
            if (tabularOnly)
            {
                cell = new TableCellInfo(Locale.MultiDependent, true);
                cell.Image = Addin.Images["TabularData16x16"];
                cell.Tag = tag;
                if (!this.IsReadOnly)
                {
                    cell.BackColor = TableView.ReadWriteCellColor;
                }
                yield return cell;
                yield return emptyCell;
            }
            else
            {
                string trimmedName;
                bool showValue = false;
                IDataVariable variable = null;
                // With exactly one dependent, the value is shown inline only if the data's type
                // name matches that dependent's type name. When the minimum and maximum
                // occurrences differ, the type name is first trimmed using AppendFormat.
                if (propertyData.Dependents.Count == 1)
                {
                    if (propertyData.MinOccurrences != propertyData.MaxOccurrences)
                    {
                        showValue = Melmedex.EngineeringData.Core.Util.GetTrimmedString(propertyData.TypeName, propertyData.AppendFormat, out trimmedName) == propertyData.Dependents.Get(0).TypeName;
                        variable = propertyData.Dependents.Get(0);
                    }
                    else
                    {
                        showValue = propertyData.TypeName == propertyData.Dependents.Get(0).TypeName;
                        variable = propertyData.Dependents.Get(0);
                    }
                }
                // Data with a primary independent and no other variables shows that independent's
                // value instead. This case cannot overlap the one above, because it needs zero
                // dependents and that one needs exactly one.
                if ((object)propertyData.PrimaryIndependent != null && propertyData.Independents.Count == 0 && propertyData.Dependents.Count == 0)
                {
                    showValue = Melmedex.EngineeringData.Core.Util.GetTrimmedString(propertyData.TypeName, propertyData.AppendFormat, out trimmedName) == propertyData.PrimaryIndependent.TypeName;
                    variable = propertyData.PrimaryIndependent;
                }

                if (showValue && (object)variable != null)
                {
                    parameterized = Util.IsParameterized(context, variable);
                    // The value is read-only when the model is read-only or when the variable is
                    // parameterized.
                    bool readOnlyValue = !this.IsReadOnly ? parameterized : true;
                    string unit = UnitUtil.GetVariableDisplayedUnit(context, variable);
                    bool undefined = true;
                    IDatum datum = null;
                    // With zero rows the datum stays null and the value counts as undefined, so
                    // the defined branch never dereferences a null datum.
                    if (propertyData.RowsCount != 0)
                    {
                        // Reads row 0 converted to the displayed unit.
                        datum = variable.GetConvertedDatum(0u, unit, true);
                        undefined = Melmedex.EngineeringData.Core.Util.IsUndefinedValue(datum.Value);
                    }

                    if (undefined)
                    {
                        QuantitySpec undefinedSpec = new QuantitySpec();
                        undefinedSpec.Access = readOnlyValue ? SpecAccess.Query : SpecAccess.Write;
                        cell = new TableCellInfo(undefinedSpec, string.Empty);
                        cell.BackColor = TableView.UnderdefinedColor;
                        cell.Tag = tag;
                        yield return cell;
                    }
                    else
                    {
                        QuantitySpec valueSpec = new QuantitySpec();
                        valueSpec.Access = readOnlyValue ? SpecAccess.Query : SpecAccess.Write;
                        // If the datum's unit still differs from the displayed unit, the value is
                        // converted again using the variable's quantity type. Display and edit
                        // text use the invariant culture, so one and a half always shows as "1.5".
                        if (unit != datum.Unit)
                        {
                            double value = datum.GetConvertedDatum(unit, variable.QuantityType).Value;
                            cell = new TableCellInfo(valueSpec, value.ToString(CultureInfo.InvariantCulture));
                            cell.EditText = value.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            cell = new TableCellInfo(valueSpec, datum.Value.ToString(CultureInfo.InvariantCulture));
                            cell.EditText = datum.Value.ToString(CultureInfo.InvariantCulture);
                        }

                        // An invalid value gets the underdefined colour, which takes precedence
                        // over the read-write colour; a parameterized value keeps the default
                        // background.
                        if (!Util.IsValueCellValid(CurrentContext.AsQueryContext, this.EntityReference, propertyData, variable, 0))
                        {
                            cell.BackColor = TableView.UnderdefinedColor;
                        }
                        else if (!parameterized && !this.IsReadOnly)
                        {
                            cell.BackColor = TableView.ReadWriteCellColor;
                        }
                        cell.Tag = tag;
                        yield return cell;
                    }

                    // The unit cell follows the value cell whether or not the value is defined,
                    // and it is read-only in the same cases as the value.
                    cell = UnitUtil.CreateUnitCell(context, variable, readOnlyValue);
                    cell.Tag = tag;
                    // Only an empty, editable unit cell is highlighted as read-write.
                    if (cell.DisplayText == string.Empty && !readOnlyValue)
                    {
                        cell.BackColor = TableView.ReadWriteCellColor;
                    }
                    yield return cell;
                }
                else
                {
                    // Two fillers keep the value and unit columns in place when no value is shown.
                    yield return emptyCell;
                    yield return emptyCell;
                }
            }

            // The suppression state is computed regardless of the flag, because the parameter-cell
            // condition below also uses it.
            bool suppressed = Melmedex.EngineeringData.Commands.Util.IsEntitySuppressed(CurrentContext.AsQueryContext, propertyDataDataRef, true);
            if (showSuppressionAndParameterCells)
            {
                // Looks for another data of the same owner property with the same definition
                // method and behavior. Reference equality excludes the data itself, and
                // CanSuppressPropertyData is only consulted when such a sibling exists.
                bool hasSimilarPropertyData = false;
                DataReference ownerPropertyRef = Melmedex.EngineeringData.Commands.Util.GetOwnerProperty(CurrentContext.AsQueryContext, propertyDataDataRef.Container, propertyData.ID);
                IMaterialProperty ownerProperty = context.Project.Bind<IMaterialProperty>(ownerPropertyRef);
                foreach (IMaterialPropertyData otherPropertyData in ownerProperty.MaterialPropertyDatas)
                {
                    if (!object.ReferenceEquals(propertyData, otherPropertyData) && otherPropertyData.DefinitionMethod == propertyData.DefinitionMethod && otherPropertyData.Behavior == propertyData.Behavior)
                    {
                        hasSimilarPropertyData = true;
                        break;
                    }
                }

                bool canSuppress = true;
                if (hasSimilarPropertyData)
                {
                    canSuppress = Util.CanSuppressPropertyData(context, propertyDataDataRef);
                }

                // Parameterized or non-suppressible data gets an empty suppression column.
                if (parameterized || !canSuppress)
                {
                    yield return emptyCell;
                }
                else
                {
                    // This starts as false, since parameterized is false in this branch. The first
                    // parameterized dependent yields the filler and stops the loop, so exactly one
                    // cell is produced for this column.
                    bool foundParametricVariable = parameterized;
                    foreach (IDataVariable dependent in propertyData.Dependents)
                    {
                        if (Util.IsParameterized(CurrentContext.AsQueryContext, dependent))
                        {
                            yield return emptyCell;
                            foundParametricVariable = true;
                            break;
                        }
                    }

                    if (!foundParametricVariable)
                    {
                        // The cell value is "True" or "False", and the node's strike-out font
                        // follows the suppression state.
                        cell = new TableCellInfo(_specSuppression, suppressed.ToString());
                        if (suppressed)
                        {
                            cell.ToolTipText = Locale.SuppressedCell;
                            ((TableCellInfo)node).FontStrikeOut = true;
                        }
                        else
                        {
                            cell.ToolTipText = Locale.UnsuppressedCell;
                            ((TableCellInfo)node).FontStrikeOut = false;
                        }
                        cell.Tag = tag;
                        if (!this.IsReadOnly)
                        {
                            cell.BackColor = TableView.ReadWriteCellColor;
                        }
                        yield return cell;
                    }
                }
            }
            else
            {
                yield return emptyCell;
            }

            string trimmedTypeName;
            // The parameter cell appears only for data that is not tabular-only and not
            // suppressed, when the suppression and parameter columns are shown, with at most one
            // row and exactly one dependent whose type name matches the trimmed type name. For
            // example, suppressed data gets a filler here even if it is otherwise eligible.
            if (!tabularOnly && !suppressed && showSuppressionAndParameterCells && propertyData.RowsCount <= 1 && propertyData.Dependents.Count == 1 && Melmedex.EngineeringData.Core.Util.GetTrimmedString(propertyData.TypeName, propertyData.AppendFormat, out trimmedTypeName) == propertyData.Dependents.Get(0).TypeName)
            {
                BooleanSpec parameterSpec = new BooleanSpec();
                // The checked state comes from parameterized, which is set only where a value cell
                // was built and otherwise stays false.
                parameterSpec.Access = parameterEditable ? SpecAccess.Write : SpecAccess.Query;
                cell = new TableCellInfo(parameterSpec, parameterized.ToString());
                if (parameterized)
                {
                    cell.ToolTipText = Locale.IsParameterized;
                }
                else
                {
                    cell.ToolTipText = Locale.IsNotParameterized;
                }
                cell.Tag = tag;
                if (!this.IsReadOnly)
                {
                    cell.BackColor = TableView.ReadWriteCellColor;
                }
                yield return cell;
            }
            else
            {
                yield return emptyCell;
            }
        }
    }
}
