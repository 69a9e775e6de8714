/*
 * Adds a Delete entry to the table header context menu of the Property view that removes a field
 * variable column from the selected property data. Both methods resolve the same chain. They take
 * the single selection tag and bind its property data, which must carry the "Field Variable
 * Compatible" qualifier. The variable comes from the tag or, failing that, from the clicked header
 * text with any bracketed unit stripped, and it must carry the "Field Variable" qualifier. The
 * callback first makes the clicked cell the only selected one, so the lookup follows the click.
 * Invoke deletes the variable with locks suspended, then sets the tabular data and sheet info of
 * the workspace's EDTableModel to null.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.Units.DataModel;

namespace Melmedex.EngineeringData.GUI.Operations
{
    /// <summary>
    /// Remove field variable operation
    /// </summary>
    [ApplicableView("Property")]
    [GuiOperation("Delete", IsNestableOperation = true, ImageName = "Delete16x16")]
    [ContextMenuEntry(Priority = 19.2f, ContextMenuName = "TableHeaderButton")]
    [Visibility(AttributeOptions.ContextMenuItem | AttributeOptions.ToolbarItem | AttributeOptions.GroupedItem)]
    public class RemoveFieldVariableColumn : GuiOperation
    {
        /// <summary>
        /// Operation for Invokation
        /// </summary>
        /// <param name="context">GUI operation context</param>
        public override void Invoke(GuiOperationContext context)
        {
            TableView tableView = context.View as TableView;
            // A view that is not a table, has no table model, or is an AllToolboxFunctionalityView
            // ends the operation.
            if (tableView == null || tableView.TableModel == null || context.View is AllToolboxFunctionalityView)
            {
                return;
            }

            // get selected tag.
            SelectionTag tag = context.View.GetSingleUISelection<SelectionTag>();
            // Unlike the callback, Invoke also requires the tag's property reference, which it
            // uses to find the parent relation below.
            if (tag == null || tag.QualifierColl == null || tag.PropertyDataDataReference == null || tag.PropertyDataReference == null)
            {
                return;
            }

            IMaterialPropertyData propertydata;
            // TryBind runs under a read lock on the property data's container, and a null result
            // means the reference did not bind as property data.
            using (LockHelper.ContainerReadLock(CurrentContext.AsCommandContext, tag.PropertyDataDataReference.Container))
            {
                propertydata = CurrentContext.AsCommandContext.Project.TryBind<IMaterialPropertyData>(tag.PropertyDataDataReference);
            }

            if (propertydata == null)
            {
                return;
            }
            
            if (propertydata.GetQualifierByName("Field Variable Compatible") == null)
            {
                // Property can't support field values.
                return;
            }

            // get current cell, e.g. "Density (kg m^-3)".
            Coordinate coordinate = context.Source as Coordinate;
            if (coordinate == null)
            {
                return;
            }

            // The property must have a parent relation for the delete to go ahead.
            Melmedex.Core.DataModel.DataReference refProperty = DataModel.Addin.GetParentRelation(tag.PropertyDataReference);
            if (refProperty == null)
            {
                return;
            }

            IDataVariable variable = null;
            if (tag.VariableDataReference != null)
            {
                using (LockHelper.ContainerReadLock(CurrentContext.AsCommandContext, tag.PropertyDataDataReference.Container))
                {
                    variable = CurrentContext.AsCommandContext.Project.TryBind<IDataVariable>(tag.VariableDataReference);
                }
            }

            if (variable == null)
            {
                // need to remove it by varType if possible.
                // get actual text, remove unit information if any, e.g. "Density (kg m^-3)" -> "Density" and get it from col header.
                string text = tableView.GridView.Cells[coordinate.Row, coordinate.Column].Text.Trim();
                // The greedy pattern removes everything from the first "(" to the last ")", so
                // "Density (kg m^-3)" becomes "Density" and "Strain (a) (b)" becomes "Strain".
                text = Regex.Replace(text, @"\(.*\)", string.Empty).Trim();
                variable = propertydata.GetMaterialVariableByType(text);

                if (variable == null)
                {
                    // not found.
                    return;
                }
            }

            if (variable.GetQualifierByName("Field Variable") == null)
            {
                // doesn't support field values.
                return;
            }

            // The variable is deleted through its data reference, so one that has no reference, or
            // whose reference is no longer alive, is left alone.
            Melmedex.Core.DataModel.DataReference variableReference = DataModel.Addin.GetVariableDataReference(variable);
            if (variableReference == null || !variableReference.IsAlive)
            {
                // not supported.
                return;
            }

            // The delete command runs with locks suspended, unlike the lookups above, which run
            // under read locks.
            using (LockHelper.SuspendLocks(context.CommandContext))
            {
                DeletePropertyDataVariable.InvokeAndWait(context.CommandContext, variableReference);
            }

            EDTableModel editWorkbook = EDTableModel.Instance(context.Workspace);
            if (editWorkbook != null)
            {
                editWorkbook.SetTabularDataAndSheetInfoToNull();
            }
        }

        /// <summary>
        /// Operation for Configuration
        /// </summary>
        /// <param name="context">GUI operation context</param>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // Delete Field variable operation is not allowed in ToolboxView and ToolboxFilterView.
            context.Visible = false;

            // Visible is set to false first, so every early return below leaves the item hidden,
            // and only the end of the method shows it.
            TableView tableView = context.View as TableView;
            if (tableView == null || tableView.TableModel == null || context.View is AllToolboxFunctionalityView)
            {
                return;
            }

            // get current cell.
            Coordinate coordinate = context.Source as Coordinate;
            if (coordinate == null)
            {
                return;
            }

            GridView gridView = tableView.GridView;

            if (gridView == null)
            {
                return;
            }

            // Making the clicked cell the only selected cell means the GetSingleUISelection call
            // below reads the tag for this cell.
            GridViewCell cell = gridView.Cells[coordinate.ViewRowIndex, coordinate.ViewColumnIndex];
            if (cell != null)
            {
                gridView.SelectedCells.Clear();
                gridView.SelectedCells.Add(cell);
            }

            // get selected tag.
            SelectionTag tag = context.View.GetSingleUISelection<SelectionTag>();
            if (tag == null || tag.QualifierColl == null || tag.PropertyDataDataReference == null)
            {
                return;
            }

            IMaterialPropertyData propertydata;
            using (LockHelper.ContainerReadLock(CurrentContext.AsCommandContext, tag.PropertyDataDataReference.Container))
            {
                propertydata = CurrentContext.AsCommandContext.Project.TryBind<IMaterialPropertyData>(tag.PropertyDataDataReference);
            }
            
            if (propertydata == null)
            {
                return;
            }

            if (propertydata.GetQualifierByName("Field Variable Compatible") == null)
            {
                // Property can't support field values.
                return;
            }

            IDataVariable variable = null;
            if (tag.VariableDataReference != null)
            {
                using (LockHelper.ContainerReadLock(CurrentContext.AsCommandContext, tag.PropertyDataDataReference.Container))
                {
                    variable = CurrentContext.AsCommandContext.Project.TryBind<IDataVariable>(tag.VariableDataReference);
                }
            }

            if (variable == null)
            {
                // Current column is not a variable column.
                // need to remove it by varType if possible.
                // get actual text, remove unit information if any, e.g. "Density (kg m^-3)" -> "Density" and get it from col header.
                string text = tableView.GridView.Cells[coordinate.Row, coordinate.Column].Text.Trim();
                // Uses the same header text lookup as Invoke, so "Density (kg m^-3)" is matched as
                // "Density".
                text = Regex.Replace(text, @"\(.*\)", string.Empty).Trim();
                variable = propertydata.GetMaterialVariableByType(text);

                if (variable == null)
                {
                    // not found.
                    return;
                }
            }

            // Only a variable with the Field Variable qualifier makes the item visible; this
            // method never sets the enabled flag.
            if (variable.GetQualifierByName("Field Variable") == null)
            {
                // doesn't support field values.
                return;
            }

            context.Visible = true;
        }
    }
}
