/*
 * Decides whether context-menu export and point-insertion entries apply to the current view and
 * selection, and carries them out. ExportDataOperationsHelper branches on the requested kind and
 * on the view's model type. Table models yield data references or candidate points, while
 * goodness-of-fit and chart models are exported directly. Each path asks for a file through
 * ExportDataToCsvFileHelper.ShowExportDialog before invoking an export command and waiting for it.
 * The six operation classes share one pattern: GuiItemCallBack asks
 * InsertAsOperationsHelper.CanInsertAsNewPoint to set visibility, enablement and label, and Invoke
 * passes a fixed point type to InsertAsOperationsHelper.InsertAsNewPoint. No state is kept between
 * calls; everything comes from the passed context.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using static Melmedex.UI.Views.TableModel;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melviren.ParameterManager.Gui;
using Melmedex.DesignXplorer.GUI.Synchronizers;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Holds no fields; CanExportData is static while ExportData is an instance method, so callers
    /// need an instance only for the export itself.
    /// </summary>
    public class ExportDataOperationsHelper
    {
        /// <summary>
        /// Returns true only when the view's model and selection can supply something to export for
        /// the requested kind. The DXTableModel and goodness-of-fit checks match the branches
        /// ExportData acts on, but the generic branch tests row promotion, which ExportData does
        /// not handle.
        /// </summary>
        public static bool CanExportData(GuiInformationContext context, enumExportDataType dataType)
        {
            // Chart requests skip this visibility gate, so they are judged even when the item is
            // hidden; every other kind returns false early when hidden.
            if ((dataType != enumExportDataType.Chart) && !context.Visible)
                return false;

            // From here on Visible stays false on every path, and the outcome is carried only by
            // the return value.
            context.Visible = false;

            View view = context.View;

            // A Table request on a non-tabular view passes both blocks below and reaches the final
            // return false.
            bool forTableView = view is TabularView;

            if (dataType == enumExportDataType.Table && forTableView)
            {
                DXTableModel dXTableModel = view.Model as DXTableModel;

                if (dXTableModel != null)
                {
                    bool canExport = false;

                    // Becomes true at the first selected cell that carries a sheet entity; items
                    // that are not DXCellTag, or tags without an entity, are skipped. Example: a
                    // selection of a header cell plus one data cell with an entity gives true.
                    foreach (object selectedItem in view.GetSelection<object>().Items)
                    {
                        DXCellTag cellTag = selectedItem as DXCellTag;

                        if (cellTag == null)
                            continue;

                        if (cellTag.SheetEntity != null)
                        {
                            canExport = true;
                            break;
                        }
                    }

                    return canExport;
                }
                else if (view.Model is GoodnessOfFitTableModel)
                {
                    var model = view.Model as GoodnessOfFitTableModel;
                    // Example: a null column list or a single column gives false, and two or more
                    // columns give true.
                    return (model.GetColumns() != null) && (model.GetColumns().Count > 1);          // If there is no column we get an error code (-1) so checking for whether we have more than one column.
                }
                else //generic table
                {
                    // Any other table model must implement IPromoteRow, otherwise export is
                    // unavailable.
                    IPromoteRow promoter = view.Model as IPromoteRow;

                    if (promoter == null)
                        return false;

                    Selection<Coordinate> selection = view.GetSelection<Coordinate>();

                    bool canExport = false;

                    // True at the first selected coordinate that has a widget and whose row the
                    // model can promote; coordinates without a widget are ignored, so an empty
                    // selection gives false.
                    foreach (Coordinate coordinate in selection.Items)
                    {
                        if (coordinate.Widget == null)
                            continue;

                        if (promoter.CanPromoteRow(coordinate.Row))
                        {
                            canExport = true;
                            break;
                        }
                    }

                    return canExport;
                }
            }

            // A chart qualifies only when the view is a ChartView whose model is a
            // ChartViewSynchronizer holding a chart feature.
            if (dataType == enumExportDataType.Chart)
            {
                var cv = view as ChartView;

                if (cv != null && cv.Model != null)
                {
                    //Have to check this since we have default chart view model now
                    //in dc fit chart as well so we need to check explicitly
                    var cvs = cv.Model as ChartViewSynchronizer;

                    if (cvs != null)
                    {
                        return cvs.ChartFeature != null;
                    }
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Does not call CanExportData again, so a branch whose model or selection yields nothing
        /// exports nothing. Every path that exports first asks for a file, and a cancelled dialog
        /// ends the operation.
        /// </summary>
        public void ExportData(GuiOperationContext context, enumExportDataType dataType)
        {
            View view = context.View;

            if (dataType == enumExportDataType.Table &&      // Making doubly sure the view type is table when picking operation to execute..
                view is TabularView)
            {
                // The HashSet drops duplicates, so several selected cells that refer to the same
                // sheet entity export it only once.
                HashSet<DataReference> selectedReferences = new HashSet<DataReference>();
                List<DataReference> selectedAssocitedPoints = new List<DataReference>();
                DXTableModel dXTableModel = view.Model as DXTableModel;
                // The candidate model is looked up only when the model is not a DXTableModel; the
                // candidate export near the end relies on it being non-null.
                CandidatesTableModel candidatesTableModel = dXTableModel == null ? view.Model as CandidatesTableModel : null;
                if (dXTableModel != null)
                {
                    foreach (object selectedItem in view.GetSelection<object>().Items)
                    {
                        DXCellTag cellTag = selectedItem as DXCellTag;

                        if (cellTag == null)
                            continue;

                        DataReference entity = cellTag.SheetEntity;

                        if (entity != null)
                        {
                            selectedReferences.Add(entity);
                            continue;
                        }
                    }
                }
                else if (candidatesTableModel != null)
                {
                    // This path ignores the selection: every optimization candidate point and
                    // every custom candidate point of the model's MetaModel are gathered,
                    // optimization points first.
                    DataReferenceSet optimizationPoints = GetCandidatePointsQuery.InvokeAndWait(context.CommandContext,candidatesTableModel.MetaModel);
                    DataReferenceSet customPoints = GetCustomCandidatePointsQuery.InvokeAndWait(context.CommandContext, candidatesTableModel.MetaModel);
                    selectedAssocitedPoints.AddRange(optimizationPoints);
                    selectedAssocitedPoints.AddRange(customPoints);
                }

                else if (view.Model is GoodnessOfFitTableModel)
                {
                    // Goodness-of-fit tables are exported here on their own; both collections stay
                    // empty, so the shared dialog below is not shown a second time.
                    var gfitTabModel = view.Model as GoodnessOfFitTableModel;
                    string filename = ExportDataToCsvFileHelper.ShowExportDialog(context);

                    if (!string.IsNullOrEmpty(filename))
                    {
                        ExportDataInvoker.InvokeAndWait(context.CommandContext, gfitTabModel.GoodnessOfFit, filename);
                    }
                }

                // One file dialog serves both the DXTableModel and candidate paths; an empty or
                // null file name exports nothing.
                if ((selectedReferences.Count + selectedAssocitedPoints.Count) > 0)
                {
                    string filename = ExportDataToCsvFileHelper.ShowExportDialog(context);

                    if (!string.IsNullOrEmpty(filename))
                    {
                        if (selectedReferences.Count > 0)
                        {
                            // All entities go to the same file; the first call passes false and
                            // each later call passes true. Example: three distinct entities give
                            // false, true, true. The order follows HashSet enumeration, which is
                            // not guaranteed to match selection order.
                            bool overwrite = false;

                            foreach (DataReference entity in selectedReferences)
                            {
                                ExportDataInvoker.InvokeAndWait(context.CommandContext, entity, filename, overwrite);
                                overwrite = true;
                            }
                        }
                        else if (selectedAssocitedPoints.Count > 0 && candidatesTableModel != null)
                        {
                           
                            // The candidate points are exported in a single command that takes the
                            // MetaModel, the whole list and the file name.
                            ExportModelDataCommand.InvokeAndWait(context.CommandContext, candidatesTableModel.MetaModel, selectedAssocitedPoints, filename);
                            return;
                        }
                    }
                }
            }
            else if (dataType == enumExportDataType.Chart)
            {
                // Uses the same guards as the chart test in CanExportData; a missing chart feature
                // returns before any dialog is shown.
                var cv = view as ChartView;

                if (cv != null && cv.Model != null)
                {
                    var cvs = cv.Model as ChartViewSynchronizer;

                    if (cvs != null)
                    {
                        var cf = cvs.ChartFeature;

                        if (cf == null)
                            return;

                        string filename = ExportDataToCsvFileHelper.ShowExportDialog(context);

                        if (!string.IsNullOrEmpty(filename))
                        {
                            ExportDataInvoker.InvokeAndWait(context.CommandContext, cf, filename);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each insert entry below follows one pattern and differs only in point type, label text and
    /// menu priority. This entry adds design points.
    /// </summary>
    [GuiOperation("Insert as Design Point", AllowNestedOperations = false)]
    [VisibilityAttribute(AttributeOptions.Design | AttributeOptions.Optimization | AttributeOptions.Response)]
    [ContextMenuEntry(Priority = 12.1f)]
    public class InsertAsDesignPoints : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// The helper does the insertion; this class only fixes the point type.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            InsertAsOperationsHelper.InsertAsNewPoint(context, enumPointTypes.DesignPoint);
        }

        /// <summary>
        /// When CanInsertAsNewPoint returns false the context is left unchanged. Otherwise the item
        /// is shown, enablement comes from the helper, and a multiple selection switches the label
        /// to its plural form.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            bool isMultipleSelection, enabled, visible;

            if (InsertAsOperationsHelper.CanInsertAsNewPoint(
                context.QueryContext, context.View, enumPointTypes.DesignPoint,
                out isMultipleSelection, out enabled, out visible))
            {
                // Visible is set to true outright rather than taken from the helper's out value,
                // so the return value alone decides whether the entry appears.
                context.Visible = true;
                context.Enabled = enabled;

                if (isMultipleSelection)
                {
                    context.Text = Message.Format("Insert as Design Points");
                }
            }
        }
    }

    /// <summary>
    /// Uses the same pattern with ResponsePoint, and replaces the label with its plural form when
    /// several items are selected.
    /// </summary>
    [GuiOperation("Explore Response Surface at Point", AllowNestedOperations = false)]
    [VisibilityAttribute(AttributeOptions.Design | AttributeOptions.Optimization | AttributeOptions.Response)]
    [ContextMenuEntry(Priority = 12, IsDefault = false)]
    public class InsertAsResponsePoints : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            InsertAsOperationsHelper.InsertAsNewPoint(context, enumPointTypes.ResponsePoint);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            bool isMultipleSelection, enabled, visible;

            if (InsertAsOperationsHelper.CanInsertAsNewPoint(
                context.QueryContext, context.View, enumPointTypes.ResponsePoint,
                out isMultipleSelection, out enabled, out visible))
            {
                context.Visible = true;
                context.Enabled = enabled;

                if (isMultipleSelection)
                {
                    context.Text = Message.Format("Explore Response Surface at Points");
                }
            }
        }
    }

    /// <summary>
    /// Uses the same pattern with RefinementPoint.
    /// </summary>
    [GuiOperation("Insert as Refinement Point", AllowNestedOperations = false)]
    [VisibilityAttribute(AttributeOptions.Design | AttributeOptions.Optimization | AttributeOptions.Response)]
    [ContextMenuEntry(Priority = 12.2f, IsDefault = false)]
    public class InsertAsRefinementPoints : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            InsertAsOperationsHelper.InsertAsNewPoint(context, enumPointTypes.RefinementPoint);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            bool isMultipleSelection, enabled, visible;

            if (InsertAsOperationsHelper.CanInsertAsNewPoint(
                context.QueryContext, context.View, enumPointTypes.RefinementPoint,
                out isMultipleSelection, out enabled, out visible))
            {
                context.Visible = true;
                context.Enabled = enabled;

                if (isMultipleSelection)
                {
                    context.Text = Message.Format("Insert as Refinement Points");
                }
            }
        }
    }

    /// <summary>
    /// Uses the same pattern with VerificationPoint.
    /// </summary>
    [GuiOperation("Insert as Verification Point", AllowNestedOperations = false)]
    [VisibilityAttribute(AttributeOptions.Design | AttributeOptions.Optimization | AttributeOptions.Response)]
    [ContextMenuEntry(Priority = 12.3f, IsDefault = false)]
    public class InsertAsVerificationPoints : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            InsertAsOperationsHelper.InsertAsNewPoint(context, enumPointTypes.VerificationPoint);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            bool isMultipleSelection, enabled, visible;

            if (InsertAsOperationsHelper.CanInsertAsNewPoint(
                context.QueryContext, context.View, enumPointTypes.VerificationPoint,
                out isMultipleSelection, out enabled, out visible))
            {
                context.Visible = true;
                context.Enabled = enabled;

                if (isMultipleSelection)
                {
                    context.Text = Message.Format("Insert as Verification Points");
                }
            }
        }
    }

    /// <summary>
    /// Uses the same pattern with CustomCandidatePoint.
    /// </summary>
    [GuiOperation("Insert as Custom Candidate Point", AllowNestedOperations = false)]
    [VisibilityAttribute(AttributeOptions.Design | AttributeOptions.Optimization | AttributeOptions.Response)]
    [ContextMenuEntry(Priority = 12.4f,IsDefault = false)]
    public class InsertAsCustomCandidatePoints : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            InsertAsOperationsHelper.InsertAsNewPoint(context, enumPointTypes.CustomCandidatePoint);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            bool isMultipleSelection, enabled, visible;

            if (InsertAsOperationsHelper.CanInsertAsNewPoint(
                context.QueryContext, context.View, enumPointTypes.CustomCandidatePoint,
                out isMultipleSelection, out enabled, out visible))
            {
                context.Visible = true;
                context.Enabled = enabled;

                if (isMultipleSelection)
                {
                    context.Text = Message.Format("Insert as Custom Candidate Points");
                }
            }
        }
    }

    /// <summary>
    /// Unlike the insert entries, this one allows nested operations and carries an image. Its label
    /// depends on the helper's visible result as well as on the selection count.
    /// </summary>
    [GuiOperation("Verify by Design Point Update", AllowNestedOperations = true, ImageName = "updateRequired")]
    [VisibilityAttribute(AttributeOptions.Design | AttributeOptions.Optimization | AttributeOptions.Response)]
    [ContextMenuEntry(Priority = 14.2f, IsDefault = false)]
    public class InsertAsVerifiedCandidatePoints : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            InsertAsOperationsHelper.InsertAsNewPoint(context, enumPointTypes.VerifiedCandidatePoint);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            bool isMultipleSelection, enabled, visible;

            if (InsertAsOperationsHelper.CanInsertAsNewPoint(
                context.QueryContext, context.View, enumPointTypes.VerifiedCandidatePoint,
                out isMultipleSelection, out enabled, out visible))
            {
                context.Visible = true;
                context.Enabled = enabled;

                // When the helper reports visible, the label becomes the singular or plural custom
                // candidate update text. When it does not, only a multiple selection changes the
                // label, and a single selection keeps the attribute's default text.
                if (visible)
                {
                    if (isMultipleSelection)
                    {
                        context.Text = Message.Format("Update Custom Candidate Points");
                    }
                    else
                    {
                        context.Text = Message.Format("Update Custom Candidate Point");
                    }
                }
                else if (isMultipleSelection)
                {
                    context.Text = Message.Format("Verify by Design Points Update");
                }
            }
        }
    }
}
