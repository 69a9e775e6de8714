using System;
using System.Collections.Generic;
#if RELEASE
using System.Diagnostics.CodeAnalysis;
#endif
using Melmedex.Core;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.DesignXplorer.Commands;
using Melmedex.ParameterManager;
using Interfaces = Melmedex.UI.Interfaces;
using ProgressMonitor = Melmedex.UI.ProgressMonitor;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Update Reference Point GUI operation.
    /// </summary>
    [GuiOperation("Update ...", ImageName = "updateRequired", AllowNestedOperations = true)]
    [ApplicableView("TabularDataView")]
    [ToggleVisibility(typeof(TableModel.Coordinate))]
    [ContextMenuEntry(Priority = 14.2f, IsDefault = false)]
    [Visibility(AttributeOptions.HiddenInNavigationUI | AttributeOptions.VisibleInWorkbench)]
    public class UpdateReferencePoint : Interfaces.IGuiOperation, Interfaces.IGuiOperationContainer
    {
        /// <summary>
        /// Invoking method of Update Reference Point GUI operation.
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
            TabularView tabularView = context.View as TabularView;
            if (tabularView == null)
                return;

            DXTableModel tableModel = tabularView.TableModel as DXTableModel;
            if (tableModel == null)
                return;

            if (tableModel.ReadOnly)
                return;

            // Non meta models get nothing.
            if (tableModel.MetaModel.Type != "ResponseSurfaceModel")
                return;

            DataReference metaModel = null;
            HashSet<int> sheetIndexes = new HashSet<int>();
            HashSet<int> selectedRows = new HashSet<int>();

            // we need the meta model container for updating
            // get verification points from selected rows in the RSM table model
            foreach (TableModel.Coordinate cell in tabularView.GetSelection<TableModel.Coordinate>().Items)
            {
                // we can assume there is only one point per row
                if (selectedRows.Add(cell.Row))
                {
                    DXCellTag tag = cell.GetTag<DXCellTag>();
                    if (tag == null)
                        continue;

                    DataReference sheetPoint = tag.SheetEntity;
                    if (sheetPoint == null)
                        continue;

                    metaModel = sheetPoint;
                    sheetIndexes.Add(tag.SheetRowIndex);
                }
            }

            if (sheetIndexes.Count > 0)
            {
                if (!OverwriteDesignPointsPartialUpdateSetting(context))
                    return;

                // Check that the project is saved if design points are updated remotely.
                if (!UpdateModelContainerBaseGuiOp.CheckProjectSavedIfRsmDpUpdatesEnabled(context))
                    return;

                IProgressMonitor progressMonitor = new ProgressMonitor();
                //Verification Points reference should always have an index defined, so this will work correctly.
                var updateParametricTableCommand = UpdateParametricTableRowCommand.InvokeAsync(
                    context.CommandContext,
                    progressMonitor,
                    metaModel,
                    sheetIndexes);

                updateParametricTableCommand.WaitForSuspendOrComplete(
                    new ResumeWithinGuiOperation());
            }
        }

        internal static bool OverwriteDesignPointsPartialUpdateSetting(GuiOperationContext context)
        {
            if (DesignPointSolveSettingsHelper.IsDesignPointPartialUpdateEnabled(context.CommandContext))
            {
                string text = Message.Format(
                    "The Parameter Set's 'Partial Update' property is currently set to 'Geometry', which is not supported by DesignXplorer. The requested action is to set 'Partial Update' property to 'None' first.\n\nDo you want to change this setting?");
                MessageDialog updateMinMax = new MessageDialog(MessageType.Question, Message.Format("MELMEDEX DesignXplorer"),
                    text, null, MessageDialogButtons.YesNo);
                var result = updateMinMax.ShowDialog(context.Workspace.FrameWindow.Window);
                if (result == DialogResult.No)
                    return false;

                // OK to overwrite
                DesignPointSolveSettingsHelper.DisablePartialUpdate(context.CommandContext);
            }

            return true;
        }

        /// <summary>
        /// Determines if the UpdateReferencePoint operation should be visible.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;

            context.Visible = false;

            IView view = context.View;

            TabularView tabularView = view as TabularView;
            if (tabularView == null)
                return;

            DXTableModel tableModel = tabularView.TableModel as DXTableModel;

            // The model type determines everything. No model? No update.
            if (tableModel == null || tableModel.ReadOnly || tableModel.MetaModel == null)
                return;

            // If the model is anything but a Response Surface, return
            if (tableModel.MetaModel.Type != "ResponseSurfaceModel")
                return;

            // Check selected rows in RSM table for DesignPoint objects
            foreach (TableModel.Coordinate cell in tabularView.GetSelection<TableModel.Coordinate>().Items)
            {
                DXCellTag tag = cell.GetTag<DXCellTag>();
                if (tag != null)
                {
                    DataReference sheetPoint = tag.SheetEntity;
                    if (sheetPoint != null && 
                        ((sheetPoint.DataIdentifier.BaseName == "VerificationPoints") ||
                         (sheetPoint.DataIdentifier.BaseName == "DesignPoints")))
                    {
                        context.Visible = true;
                        return;
                    }
                }
            }
        }
    }
}
