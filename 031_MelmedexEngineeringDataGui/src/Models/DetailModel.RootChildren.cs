/*
 * Builds the child rows shown under a selected property-data item in the detail tree table, along
 * with the appendix cells for variable rows. GetRootChildren lazily yields nodes in a fixed order.
 * First come the item's own visible qualifiers, then its options variables, then per-variable
 * qualifier rows and dependent rows (only when ShouldShowVariables allows), and last any scale and
 * offset nodes. Each node carries a SelectionTag derived from the parent selection, and its cells
 * come from the CreateAppendixCells helpers. CreateAppendixCellsForVariable yields four cells in
 * both of its branches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.Gui.Models
{
    public partial class DetailModel : TreeTableModel
    {
        /// <summary>
        /// This is an iterator, so nothing is bound or built until the caller enumerates it, and
        /// each new enumeration repeats every binding and side effect below.
        /// </summary>
        private IEnumerable<TreeNodeInfo> GetRootChildren(IQueryContext context, SelectionTag selectedItemTag)
        {
            // The bound table is later cast to VariableTable to reach OptionsVariables, so the
            // reference must resolve to that concrete type.
            var propertyDataObject = context.Project.Bind<IVariableTable>(selectedItemTag.PropertyDataDataReference);
            var qualitifierIter = propertyDataObject.QualifierList;

            // QualifierList is consumed with MoveNext and never reset, so each qualifier is
            // visited once per enumeration of this method.
            while (qualitifierIter.MoveNext())
            {
                // Qualifiers with no qualification text, or ones IsHiddenQualifier rejects,
                // produce no row.
                if (string.IsNullOrEmpty(qualitifierIter.Current.Qualification) || IsHiddenQualifier(qualitifierIter.Current.Name))
                    continue;

                if (qualitifierIter.Current.Name.Contains("Reference Unit"))
                {
                    // This is one of the block of qualifiers for the reference unit, we need to check whether all the RU on the deportment are the same, otherwise, hide the block.
                    var parent = context.Project.TryBind<IMaterialProperty>(selectedItemTag.PropertyDataReference);
                    // The hiding check only runs when Util reports several property data sharing a
                    // deportment; otherwise the reference unit qualifier is shown normally.
                    if (Util.MultiplePropertyDataWithSameDeportment(parent, out var filteredKeys))
                    {
                        var multipleRU = false;
                        foreach (var entry in filteredKeys)
                        {
                            // An entry matches when its QualifierColl text equals this table's
                            // QualifierColl in string form. The first matching entry whose
                            // deportment has multiple property data ends the search.
                            if (entry.QualifierColl == propertyDataObject.QualifierColl.ToString() && Util.DeportmentHasMultiplePropertyData(parent, entry, out var duplicatedRU))
                            {
                                multipleRU = true;
                                break;
                            }
                        }

                        // Only this qualifier is skipped; the outer loop moves on to the next one,
                        // so each reference unit qualifier repeats this check.
                        if (multipleRU)
                            continue;
                    }
                }

                // The tag keeps the parent selection and adds the qualifier name, which is how a
                // selected row identifies its qualifier.
                var tag = new SelectionTag(selectedItemTag, qualitifierIter.Current.Name);
                var node = new TreeNodeInfo(tag, string.Empty);
                node.ReadOnly = true;
                node.BackColor = TableView.ReadWriteCellColor;
                node.DisplayText = Locale.GetQualifierName(qualitifierIter.Current.Name);
                node.Cells = new List<TableCellInfo>(CreateAppendixCellsForQualifier(node, context, tag, qualitifierIter.Current));
                // MakeQualifierSelected runs as a side effect before the node is handed to the
                // caller.
                MakeQualifierSelected(node.DisplayText, tag, propertyDataObject);
                yield return node;
            }

            // Null entries in OptionsVariables are skipped rather than producing an empty row.
            foreach (IDataVariable propertyAsVariable in ((VariableTable)propertyDataObject).OptionsVariables)
            {
                if (propertyAsVariable == null)
                    continue;

                // The Interpolation Options row appears only if the table has a field variable
                // whose type name is not among the DefinedFieldVariables keys. If every field
                // variable is a defined one, or none exist, the row is dropped.
                if (propertyAsVariable.TypeName == "Interpolation Options")
                {
                    var table = false;
                    foreach (IDataVariable variable in propertyDataObject.Variables)
                    {
                        if (variable is FieldVariableClass && !MaterialVariableTypeName.DefinedFieldVariables.Keys.Contains(variable.TypeName))
                        {
                            table = true;
                            break;
                        }
                    }

                    if (!table)
                        continue;
                }
                // Option rows use the Table selection type and point at the variable's own data
                // reference, with the command context taken from CurrentContext rather than the
                // query context.
                var tag = new SelectionTag(CurrentContext.AsCommandContext, selectedItemTag, propertyAsVariable.GetVariableDataReference(), SelectionTag.ESelectionType.Table);
                var node = new TreeNodeInfo(tag, string.Empty);
                node.ReadOnly = true;
                node.BackColor = TableView.ReadWriteCellColor;
                node.DisplayText = Locale.GetQualifierName(propertyAsVariable.TypeName);
                node.Cells = new List<TableCellInfo>(CreateAppendixCellsForTableVariable(node, context, tag));
                yield return node;
            }

            if (ShouldShowVariables(propertyDataObject))
            {
                foreach (IDataVariable variable in propertyDataObject.Variables)
                {
                    // For UDE variables and non-variable variables
                    if (variable.QualifierColl == null || variable.QualifierColl.Count == 0)
                        continue;

                    var qualitifierIter1 = variable.QualifierList;
                    while (qualitifierIter1.MoveNext())
                    {
                        if (string.IsNullOrEmpty(qualitifierIter1.Current.Qualification) || IsHiddenQualifier(qualitifierIter1.Current.Name))
                            continue;
                        // Like the top-level qualifier rows, but the tag also records the owning
                        // variable's data reference so the qualifier can be traced back to its
                        // variable.
                        var tag = new SelectionTag(selectedItemTag, qualitifierIter1.Current.Name);
                        var variableReference = variable.GetVariableDataReference();
                        tag.VariableDataReference = variableReference;
                        var node = new TreeNodeInfo(tag, string.Empty);
                        node.ReadOnly = true;
                        node.BackColor = TableView.ReadWriteCellColor;
                        // The label joins the localized variable and qualifier names with a colon,
                        // so the same qualifier name stays distinguishable across variables.
                        node.DisplayText = Locale.GetVariableName(variable.TypeName) + ": " +
                                           Locale.GetQualifierName(qualitifierIter1.Current.Name);
                        node.Cells = new List<TableCellInfo>(CreateAppendixCellsForQualifier(node, context, tag,
                            qualitifierIter1.Current));
                        yield return node;
                    }
                }

                // Dependent rows are listed for non-table data, or for table data with zero or one
                // row. Table data with three rows, for example, lists no dependents here.
                var isTableTypeData = Util.IsTableTypePropertyData(propertyDataObject);
                if (!isTableTypeData || (isTableTypeData && (propertyDataObject.RowsCount == 0 ||
                                                             propertyDataObject.RowsCount == 1)))
                {
                    foreach (IDataVariable dependent in propertyDataObject.Dependents)
                    {
                        if (!ShouldShowVariable(dependent))
                            continue;

                        // The loop looks for the one qualifier whose name ends with "Option". A
                        // second match throws, stopping the enumeration after the rows already
                        // yielded.
                        IQualifier option = null;
                        if (dependent.QualifierColl != null && dependent.QualifierColl.Count > 0)
                        {
                            var qualitifierIter1 = dependent.QualifierList;
                            while (qualitifierIter1.MoveNext())
                            {
                                if (qualitifierIter1.Current.Name.EndsWith("Option"))
                                {
                                    if (option != null)
                                        throw new NotImplementedException(
                                            $"The use of multiple Option ending tag on a variable is not supported.");
                                    option = qualitifierIter1.Current;
                                }
                            }
                        }

                        // A dependent with an Option qualifier is shown as a qualifier row tagged
                        // with that option's name. Without one, it becomes a Dependent selection
                        // row with variable-style cells.
                        if (option != null)
                        {
                            var tag = new SelectionTag(selectedItemTag, option.Name);
                            var variableReference = dependent.GetVariableDataReference();
                            tag.VariableDataReference = variableReference;
                            var node = new TreeNodeInfo(tag, string.Empty);
                            node.ReadOnly = true;
                            node.BackColor = TableView.ReadWriteCellColor;
                            node.DisplayText = Locale.GetVariableName(dependent.TypeName);
                            node.Cells = new List<TableCellInfo>(CreateAppendixCellsForQualifier(node, context, tag,
                                option));
                            yield return node;
                        }
                        else
                        {
                            var variableReference = dependent.GetVariableDataReference();
                            var tag = new SelectionTag(CurrentContext.AsCommandContext, selectedItemTag, variableReference,
                                SelectionTag.ESelectionType.Dependent);
                            var node = new TreeNodeInfo(tag, "");
                            node.ReadOnly = true;
                            node.DisplayText = Locale.GetTypeName(dependent.Name);
                            // The localized text is cached under the dependent's name with the
                            // other key parts left empty.
                            CacheDisplayText(dependent.Name, string.Empty, string.Empty, string.Empty, node.DisplayText);
                            node.Cells = new List<TableCellInfo>(CreateAppendixCellsForVariable(node, context, tag));
                            node.BackColor = TableView.ReadWriteCellColor;
                            yield return node;
                        }
                    }
                }
            }

            // Scale and offset nodes are always appended last, after every other kind of row.
            foreach (var scaleOrOffsetInherited in AddScaleAndOffsetNodes(context, selectedItemTag))
            {
                yield return scaleOrOffsetInherited;
            }
        }

        /// <summary>
        /// Yields four cells, one per appendix column. Any tag that is null, not a SelectionTag, or
        /// not a DefaultMaxConstraint gets the same empty read-only cell in all four positions.
        /// </summary>
        IEnumerable<TableCellInfo> CreateAppendixCellsForVariable(TreeNodeInfo node, IQueryContext context, object tag)
        {
            // One cell instance fills several positions, so setting its BackColor below changes
            // every place it is yielded.
            TableCellInfo cell = Util.NewEmptyReadOnlyCell(tag);
            if (tag == null || !(tag is SelectionTag) ||
                ((tag as SelectionTag).SelectionType != SelectionTag.ESelectionType.DefaultMaxConstraint))
            {
                yield return cell;
                yield return cell;
                yield return cell;
                yield return cell;
                yield break;
            }

            var selectedTag = tag as SelectionTag;
            var curveFittedDataReference = selectedTag.CurveFitRegistry.CurveFittedDataReference;
            // TryBind is used, yet the result is dereferenced at the lock below, so the curve fit
            // data must resolve for constraint tags.
            var curveFitDataObject = context.Project.TryBind<CurveFitDataObject>(curveFittedDataReference);
            TableCellInfo appendixCell = null;

            if (!IsReadOnly)
            {
                cell.BackColor = TableView.ReadWriteCellColor;
            }

            // The first column is a multi-dependent link cell showing the tabular-data image and
            // carrying the same tag.
            appendixCell = new TableCellInfo(Locale.MultiDependent, true);
            appendixCell.Image = Addin.Images["TabularData16x16"];
            appendixCell.Tag = tag;

            if (!IsReadOnly)
            {
                appendixCell.BackColor = TableView.ReadWriteCellColor;
            }
            yield return appendixCell;

            yield return cell;

            // Because this is an iterator, the container read lock stays held while the caller is
            // suspended at the yield inside it. It is released only when enumeration moves past it
            // or the enumerator is disposed.
            using (LockHelper.ContainerReadLock(context, curveFitDataObject.Container.ContainerReference))
            {
                // If the property is in DependentPropertyColl, the cell value becomes "False" with
                // the unsuppressed tooltip and no strike-out. Otherwise the value is "True", the
                // tooltip reads suppressed, and the whole node is struck out.
                bool suppress = curveFitDataObject.DependentPropertyColl.Contains(selectedTag.PropertyDataReference);
                appendixCell = new TableCellInfo(_specSuppression, (!suppress).ToString());
                if (suppress)
                {
                    appendixCell.ToolTipText = Locale.UnsuppressedCell;
                    node.FontStrikeOut = false;
                }
                else
                {
                    appendixCell.ToolTipText = Locale.SuppressedCell;
                    node.FontStrikeOut = true;
                }

                appendixCell.Tag = tag;

                if (!IsReadOnly)
                {
                    appendixCell.BackColor = TableView.ReadWriteCellColor;
                }

                yield return appendixCell;
            }

            // The trailing shared cell keeps the count at four, matching the non-constraint
            // branch.
            yield return cell;
        }
    }
}
