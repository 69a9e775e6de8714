/*
 * Turns the points selected in design-exploration tables and charts into new design points,
 * refinement or verification points, response points or custom optimization candidates. Each Can
 * method reports whether an operation is offered for the current view and whether it is enabled.
 * Its matching action method repeats the same dispatch over candidate or optimization tables,
 * parameterized DX tables and charts to collect the selected parameter values. The action loops
 * pass each value set to a private creator for the point type. All creators share one progress
 * monitor, and a cancelled or failed status on it ends the loop. Values travel as dictionaries
 * keyed by DataReference with quantity strings, and they are remapped onto the response surface's
 * or the project's own parameters before they are written.
 */
namespace Melmedex.DesignXplorer.GUI
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.Core.Units;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.DesignXplorer.GUI.Synchronizers;
    using Melmedex.DesignXplorer.MetaModelManager;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.UI;
    using Melmedex.UI.Views;
    using static Melmedex.UI.Views.TableModel;
    using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
    using ProgressMonitor = Melmedex.UI.ProgressMonitor;

    /// <summary>
    /// Holds no fields. All state lives in the project, reached through the contexts passed in, so
    /// the methods keep nothing between calls.
    /// </summary>
    internal static class InsertAsOperationsHelper
    {
        /// <summary>
        /// Decides whether insertType applies to the selection in view, through four results. The
        /// return value says whether the operation is offered at all. enabled says whether it may
        /// run. hasSeveralInsertableEntities turns true once two distinct points or rows qualify.
        /// directOptimization is true when a candidate or optimization table's metamodel has no
        /// parent. Views that are neither tabular nor chart, and tabular models of any other kind,
        /// fall through to the final false.
        /// </summary>
        public static bool CanInsertAsNewPoint(IQueryContext context, View view, enumPointTypes insertType, out bool hasSeveralInsertableEntities, out bool enabled, out bool directOptimization)
        {
            // These are the defaults: enabled stays true unless a later check clears it, so a
            // caller that gets false may still read enabled as true.
            enabled = true;
            hasSeveralInsertableEntities = false;
            directOptimization = false;

            TabularView tabularView = view as TabularView;
            if (tabularView != null)
            {
                // Holds the first promotable row found in the DXTableModel branch; -1 means none
                // has been found yet.
                int rowSelection = -1;

                // Optimization table and Parameter candidates table
                if ((view.Model is CandidatesTableModel) || (view.Model is OptimizationTableModel))
                {
                    // Both model kinds are read through IDXTableModel, so the metamodel and point
                    // tags are reached the same way.
                    IDXTableModel tableModel = view.Model as IDXTableModel;

                    // With no metamodel the operation is hidden but enabled is left true.
                    if (tableModel.MetaModel == null)
                    {
                        return false;
                    }

                    // HasParent is read under the container's read lock. A metamodel without a
                    // parent counts as direct optimization, which only allows Standard, Custom and
                    // UpdateDesignPoint.
                    using (context.ContainerReadLock(tableModel.MetaModel.Container))
                    {
                        directOptimization = !(bool)context.Project.GetProperty(tableModel.MetaModel, "HasParent");
                        if (directOptimization && insertType != enumPointTypes.Standard && insertType != enumPointTypes.Custom
                            && insertType != enumPointTypes.UpdateDesignPoint)
                        {
                            return false;
                        }
                    }

                    // Refinement stays offered in this branch but is disabled unless
                    // CanCreateRefinementPoint allows it.
                    if (insertType == enumPointTypes.Refinement)
                    {
                        enabled = CanCreateRefinementPoint(tableModel.MetaModel, context);
                    }

                    // Several selected cells can belong to one point, so tags go into a set and
                    // points are counted, not cells.
                    HashSet<DXPointTag> selectedPoints = new HashSet<DXPointTag>();

                    foreach (var cell in view.GetSelection<Coordinate>().Items)
                    {
                        DXPointTag dxTag = cell.GetTag<DXPointTag>();
                        if (dxTag != null && !selectedPoints.Contains(dxTag))
                        {
                            // For an update, only points whose data object CanUpdate with the
                            // preferred output source are counted, so a selection of points that
                            // cannot update hides the operation.
                            if (insertType == enumPointTypes.UpdateDesignPoint)
                            {
                                PointDataObject pointObject = context.Project.TryBind<PointDataObject>(dxTag.Point);
                                if (pointObject.CanUpdate(OutputSource.Preferred))
                                {
                                    selectedPoints.Add(dxTag);
                                }
                            }
                            else
                            {
                                selectedPoints.Add(dxTag);
                            }

                            // Two points are enough to settle both results, so the scan stops
                            // early rather than walking a large selection.
                            if (selectedPoints.Count > 1)
                            {
                                break;
                            }
                        }
                    }

                    // Example: three cells on one point and one cell on another give two tags, so
                    // several is true and the operation is offered.
                    hasSeveralInsertableEntities = selectedPoints.Count > 1;
                    return selectedPoints.Count > 0;
                }

                // Parameterized DXTableView
                DXTableModel dxTableModel = view.Model as DXTableModel;
                if (dxTableModel != null)
                {
                    // The parameterized table never offers design point updates. A model that
                    // cannot display the insertion, or that has no metamodel, is both hidden and
                    // disabled.
                    if (insertType == enumPointTypes.UpdateDesignPoint || !dxTableModel.CanDisplayInsertAsDesignPoint || dxTableModel.MetaModel == null)
                    {
                        enabled = false;
                        return false;
                    }

                    // Custom candidates are offered only for a model of type OptimizationModel
                    // whose HasParent property is false, read under the container's read lock.
                    if (insertType == enumPointTypes.Custom)
                    {
                        if (dxTableModel.MetaModel.Type != "OptimizationModel")
                        {
                            return false;
                        }

                        using (context.ContainerReadLock(dxTableModel.MetaModel.Container))
                        {
                            bool hasParentProject = (bool)context.Project.GetProperty(dxTableModel.MetaModel, "HasParent");
                            if (hasParentProject)
                            {
                                return false;
                            }
                        }
                    }

                    if (insertType == enumPointTypes.Refinement)
                    {
                        // As in the table branch, a refinement that is not allowed stays visible
                        // but is disabled.
                        enabled = CanCreateRefinementPoint(dxTableModel.MetaModel, context);
                    }

                    // These three types work on a response surface, so one must be the source
                    // entity of the table's container, or the operation is hidden.
                    if (insertType == enumPointTypes.ExploreRsAtThisPoint || insertType == enumPointTypes.Refinement || insertType == enumPointTypes.Verification)
                    {
                        DataReference sourceModel = Commands.Addin.GetSourceEntity(context, dxTableModel.MetaModel.Container, "ResponseSurfaceModel");
                        if (sourceModel == null)
                        {
                            return false;
                        }

                        EvaluationContainer evaluationContainer = Commands.Addin.GetEvaluationContainerObject(context, sourceModel);
                        // The design points table of that response surface is looked up once, for
                        // comparison with the sheet of each selected cell.
                        DataReference designPointTable = Commands.Addin.GetDesignPointsTable(context, sourceModel, evaluationContainer);

                        // This pass reads the raw selection items as DXCellTag to learn each
                        // cell's row entity and sheet; other item types are skipped.
                        IEnumerable<object> cells = view.GetSelection<object>().Items;

                        foreach (var cell in cells)
                        {
                            DXCellTag cellTag = cell as DXCellTag;
                            if (cellTag != null)
                            {
                                // Exploring is refused when any selected cell's row entity is
                                // already a response point. Refinement and verification are
                                // refused when any cell lies in the response surface's own design
                                // points table.
                                if (insertType == enumPointTypes.ExploreRsAtThisPoint)
                                {
                                    if (cellTag.RowEntity != null && cellTag.RowEntity.DataIdentifier.Type == "ResponsePoint")
                                        return false;
                                }
                                else if (cellTag.Sheet is ParametricTableDataObject parametricTableDataObject && parametricTableDataObject.GetDataReference() == designPointTable)
                                {
                                    return false;
                                }

                                // Verification is also refused for cells in a sheet named
                                // VerificationPoints. A single offending cell hides the operation
                                // for the whole selection.
                                if (insertType == enumPointTypes.Verification && cellTag.Sheet is ParametricTableDataObject parametricTableDO)
                                {
                                    if (parametricTableDO.Name == "VerificationPoints")
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }

                    // Each row is counted once. It qualifies only when its cell has a widget and
                    // the model allows that row to be promoted.
                    HashSet<int> selectedRows = new HashSet<int>();

                    foreach (var cell in view.GetSelection<Coordinate>().Items)
                    {
                        // HashSet.Add returns false for a row already seen, so later cells of that
                        // row are skipped even if its first cell failed the widget test.
                        if (selectedRows.Add(cell.Row) && cell.Widget != null && dxTableModel.CanPromoteRow(cell.Row))
                        {
                            // A second qualifying row ends the scan at once: the operation is
                            // offered and marked as acting on several entities.
                            if (rowSelection != -1)
                            {
                                hasSeveralInsertableEntities = true;
                                return true;
                            }

                            rowSelection = cell.Row;
                        }
                    }

                    // Reached with at most one qualifying row: true when exactly one was found,
                    // with several left false.
                    return !(rowSelection == -1);
                }
            }
            else if (view is ChartView chartView)
            {
                // A chart without a model offers nothing.
                if (chartView.Model == null)
                {
                    return false;
                }

                // The controller is taken with the ambient CurrentContext command context rather
                // than the query context passed in; a model without a ChartController hides the
                // operation.
                ChartController controller = chartView.Model.Controller(CurrentContext.AsCommandContext, 0u, 0u) as ChartController;
                if (controller == null)
                {
                    return false;
                }
                IChartDataModelAccess chartDataModelAccess = controller.ChartDataModelAccess;
                // Only chart data derived from BaseChartDataObject exposes the Model that the
                // response-surface checks below need.
                var dataObject = chartDataModelAccess as BaseChartDataObject;

                if (dataObject == null)
                {
                    return false;
                }

                // The chart data decides both whether it can supply points for this type and
                // whether they are enabled; its answer replaces the default enabled value.
                if (!chartDataModelAccess.CanProvideSelectedData(insertType, out enabled))
                {
                    return false;
                }

                // For the response-surface types the chart's answer can still be downgraded. An
                // unsolved response surface disables all three. Refinement also needs the Manual
                // refinement type. Example: a solved surface with a non-Manual type leaves
                // Verification enabled but disables Refinement.
                switch (insertType)
                {
                    case enumPointTypes.ExploreRsAtThisPoint:
                    case enumPointTypes.Refinement:
                    case enumPointTypes.Verification:
                        DataReference sourceModel = Commands.Addin.GetSourceEntity(context, dataObject.Model.Container, "ResponseSurfaceModel");
                        if (sourceModel == null)
                        {
                            return false;
                        }

                        // Status and refinement type are read through GetEntityPropertyQuery,
                        // without the explicit container lock that the table branches take.
                        enumMMSolveStatus status = (enumMMSolveStatus)GetEntityPropertyQuery.InvokeAndWait(context, sourceModel, "SolveStatus");
                        ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType refinementType = (ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType)GetEntityPropertyQuery.InvokeAndWait(context, sourceModel, "RefinementType");

                        if (status != enumMMSolveStatus.Solved)
                        {
                            enabled = false;
                        }

                        if (insertType == enumPointTypes.Refinement && refinementType != ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.Manual)
                        {
                            enabled = false;
                        }

                        break;
                }

                // Standard and Custom, and response types that pass the source check, are offered
                // here; any restriction is carried by enabled.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Performs insertType on the same kinds of selection that CanInsertAsNewPoint checks, one
        /// point at a time. It works under an abortable progress monitor that is disposed when the
        /// method returns. Creation goes to the private creators. Standard design points are
        /// counted so that one summary message can be posted at the end.
        /// </summary>
        public static void InsertAsNewPoint(GuiOperationContext context, enumPointTypes insertType)
        {
            using (IProgressMonitor progressMonitor = new ProgressMonitor { CanAbort = true })
            {
                // The status set here is also passed as the task name to BeginTask in the
                // insertion loops. An insertType without a case keeps the monitor's default
                // status.
                switch (insertType)
                {
                    case enumPointTypes.Standard:
                        progressMonitor.TaskStatus = Message.Format("Insert as Design Points");
                        break;
                    case enumPointTypes.Refinement:
                        progressMonitor.TaskStatus = Message.Format("Insert as Refinement Points");
                        break;
                    case enumPointTypes.ExploreRsAtThisPoint:
                        progressMonitor.TaskStatus = Message.Format("Explore Response Surface at Points");
                        break;
                    case enumPointTypes.Verification:
                        progressMonitor.TaskStatus = Message.Format("Insert as Verification Points");
                        break;
                    case enumPointTypes.UpdateDesignPoint:
                        progressMonitor.TaskStatus = Message.Format("Verify by Design Points Update");
                        break;
                    case enumPointTypes.Custom:
                        progressMonitor.TaskStatus = Message.Format("Insert as Custom Candidate Points");
                        break;
                }

                // These three values track successful Standard insertions across all branches for
                // the closing summary.
                bool designPointCreated = false;
                DataReference designPointCreated_modelDataRef = null;
                int designPointQuantity = 0;
                View view = context.View;

                // Table view
                TabularView tabularView = view as TabularView;
                if (tabularView != null)
                {
                    if (tabularView.Model == null)
                    {
                        // A tabular view with no model returns before any work or message.
                        return;
                    }

                    // Optimization table and Parameter candidates table
                    if (view.Model is CandidatesTableModel || view.Model is OptimizationTableModel)
                    {
                        // Unlike the availability check, this collection does not stop at two:
                        // every distinct qualifying point is processed.
                        HashSet<DXPointTag> selectedPoints = new HashSet<DXPointTag>();

                        foreach (var cell in view.GetSelection<Coordinate>().Items)
                        {
                            DXPointTag dxTag = cell.GetTag<DXPointTag>();
                            if (dxTag != null && !selectedPoints.Contains(dxTag))
                            {
                                if (insertType == enumPointTypes.UpdateDesignPoint)
                                {
                                    PointDataObject pointObject = context.Project.TryBind<PointDataObject>(dxTag.Point);
                                    if (pointObject.CanUpdate(OutputSource.Preferred))
                                    {
                                        selectedPoints.Add(dxTag);
                                    }
                                }
                                else
                                {
                                    selectedPoints.Add(dxTag);
                                }
                            }
                        }

                        // An empty selection returns without a message. So does an update where no
                        // selected point can be updated.
                        if (selectedPoints.Count == 0)
                        {
                            return;
                        }

                        // Particular operation for design point update
                        if (insertType == enumPointTypes.UpdateDesignPoint)
                        {
                            // Ask the user an overwrite confirmation message in case a point is dirty
                            if (!UpdateReferencePoint.OverwriteDesignPointsPartialUpdateSetting(context))
                            {
                                return;
                            }
                            // Ask the user to save if options are activated
                            if (!UpdateModelContainerBaseGuiOp.CheckProjectSavedIfRsmDpUpdatesEnabled(context))
                            {
                                return;
                            }
                            // Each point gets one unit of progress through its own sub-monitor,
                            // which is disposed even when the update command throws.
                            progressMonitor.BeginTask(string.Empty, selectedPoints.Count);
                            int pointPosition = 1;
                            foreach (DXPointTag selectedPoint in selectedPoints)
                            {
                                progressMonitor.TaskDetails = Message.Format("Processing point {0} / {1}", pointPosition, selectedPoints.Count);

                                IProgressMonitor pointProgressMonitor = progressMonitor.CreateSubProgressMonitor(1);
                                try
                                {
                                    UpdatePointCommand.InvokeAndWait(context.CommandContext, pointProgressMonitor, selectedPoint.Point, OutputSource.Preferred);
                                }
                                finally
                                {
                                    if (pointProgressMonitor != null)
                                        pointProgressMonitor.Dispose();
                                }

                                // A cancelled or failed parent monitor stops the remaining
                                // updates; points updated before that are not rolled back here.
                                if (progressMonitor.ProgressStatus == ProgressStatus.Canceled || progressMonitor.ProgressStatus == ProgressStatus.Failed)
                                {
                                    break;
                                }
                                pointPosition++;
                            }
                        }
                        else
                        {
                            // Other operations
                            IDXTableModel tableModel = view.Model as IDXTableModel;

                            // One progress unit is set for each distinct point. The tag set's
                            // enumeration order decides which point is processed first.
                            progressMonitor.BeginTask(progressMonitor.TaskStatus, selectedPoints.Count);

                            int pointNumber = 1;
                            // The parameter set observer stays suspended while the loop runs,
                            // until the using block is left, including on the early return below.
                            using (new SuspendParameterSetDataBaseObserver(context.CommandContext))
                            {
                                foreach (DXPointTag selectedPoint in selectedPoints)
                                {
                                    progressMonitor.TaskDetails = Message.Format("Processing point {0} / {1}", pointNumber, selectedPoints.Count);

                                    // The note records where the point came from: model text M and
                                    // point text P give "Created from M / P".
                                    string pointName = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context.CommandContext, selectedPoint.Point, "DisplayText");
                                    string modelName = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context.CommandContext, tableModel.MetaModel, "DisplayText");
                                    string noteOnCreatedPoint = Message.Format("Created from {0} / {1}", modelName, pointName);

                                    // Only input parameter values are taken. A point that yields
                                    // null stops the whole operation, skips the remaining points,
                                    // and posts no summary even for design points already created.
                                    IDictionary<DataReference, string> values = selectedPoint.GetParameterValues(inputsOnly: true);
                                    if (values == null)
                                    {
                                        return;
                                    }

                                    // Each type maps to one creator; UpdateDesignPoint is handled
                                    // above and has no case here.
                                    switch (insertType)
                                    {
                                        case enumPointTypes.ExploreRsAtThisPoint:
                                            InsertResponsePoint(context.CommandContext, progressMonitor, tableModel.MetaModel, values, noteOnCreatedPoint);
                                            break;
                                        case enumPointTypes.Refinement:
                                        case enumPointTypes.Verification:
                                            InsertPointToResponseSurfaceModel(context.CommandContext, progressMonitor, tableModel.MetaModel, values, insertType);
                                            break;
                                        case enumPointTypes.Standard:
                                            // Only a non-null result counts, so the summary
                                            // reflects points that were actually created.
                                            DataReference createdDesignPoint = CreateDesignPointInProject(context.CommandContext, progressMonitor, tableModel.MetaModel, values, noteOnCreatedPoint);
                                            if (createdDesignPoint != null)
                                            {
                                                designPointCreated_modelDataRef = createdDesignPoint;
                                                designPointCreated = true;
                                                designPointQuantity++;
                                            }
                                            break;
                                        case enumPointTypes.Custom:
                                            CreateCustomCandidate(context.CommandContext, progressMonitor, tableModel.MetaModel, values);
                                            break;
                                    }

                                    if (progressMonitor.ProgressStatus == ProgressStatus.Canceled || progressMonitor.ProgressStatus == ProgressStatus.Failed)
                                    {
                                        break;
                                    }

                                    pointNumber++;
                                    // Progress advances only after a point is done, so a break
                                    // leaves the monitor short of its total.
                                    progressMonitor.UpdateTask(1);
                                }
                            }
                        }
                    }

                    // Parameterized
                    DXTableModel dxTableModel = view.Model as DXTableModel;
                    // This test has no else against the table branch above, so a model is checked
                    // against both kinds of table in turn.
                    if (dxTableModel != null)
                    {
                        // All values are gathered first, so a null from any row stops the
                        // operation before any point is created.
                        HashSet<int> selectedRows = new HashSet<int>();
                        List<IDictionary<DataReference, string>> selectedValues = new List<IDictionary<DataReference, string>>();

                        foreach (var coordinate in view.GetSelection<Coordinate>().Items)
                        {
                            // Rows are taken once each, in selection order, when the model allows
                            // them to be promoted. No widget test is made, unlike the availability
                            // check.
                            if (selectedRows.Add(coordinate.Row) && dxTableModel.CanPromoteRow(coordinate.Row))
                            {
                                IDictionary<DataReference, string> values = dxTableModel.GetParameterValues(coordinate.Row, inputsOnly: true);
                                if (values == null)
                                {
                                    return;
                                }

                                selectedValues.Add(values);
                            }
                        }

                        // The number of promotable rows sets the total for the progress monitor.
                        int pointUnits = selectedValues.Count;
                        progressMonitor.BeginTask(progressMonitor.TaskStatus, pointUnits);

                        using (new SuspendParameterSetDataBaseObserver(context.CommandContext))
                        {
                            int pointNumber = 1;
                            foreach (IDictionary<DataReference, string> values in selectedValues)
                            {
                                progressMonitor.TaskDetails = Message.Format("Processing point {0} / {1}", pointNumber, pointUnits);
                                // The model's display text is queried again for each row, and the
                                // note names only the model.
                                string modelName = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context.CommandContext, dxTableModel.MetaModel, "DisplayText");
                                string noteOnCreatedPoint = Message.Format("Created from {0}", modelName);
                                switch (insertType)
                                {
                                    case enumPointTypes.ExploreRsAtThisPoint:
                                        InsertResponsePoint(context.CommandContext, progressMonitor, dxTableModel.MetaModel, values, noteOnCreatedPoint);
                                        break;
                                    case enumPointTypes.Refinement:
                                    case enumPointTypes.Verification:
                                        InsertPointToResponseSurfaceModel(context.CommandContext, progressMonitor, dxTableModel.MetaModel, values, insertType);
                                        break;
                                    case enumPointTypes.Standard:
                                        DataReference createdDesignPoint = CreateDesignPointInProject(context.CommandContext, progressMonitor, dxTableModel.MetaModel, values, noteOnCreatedPoint);
                                        if (createdDesignPoint != null)
                                        {
                                            designPointCreated_modelDataRef = createdDesignPoint;
                                            designPointCreated = true;
                                            designPointQuantity++;
                                        }
                                        break;
                                    case enumPointTypes.Custom:
                                        CreateCustomCandidate(context.CommandContext, progressMonitor, dxTableModel.MetaModel, values);
                                        break;
                                }

                                if (progressMonitor.ProgressStatus == ProgressStatus.Canceled || progressMonitor.ProgressStatus == ProgressStatus.Failed)
                                {
                                    break;
                                }
                                pointNumber++;
                                progressMonitor.UpdateTask(1);
                            }
                        }
                    }
                }
                // chart
                else if (view is ChartView chartView)
                {
                    // A chart without a model, without a ChartController, or whose data is not a
                    // BaseChartDataObject returns without a message.
                    if (chartView.Model == null)
                    {
                        return;
                    }

                    // Here the controller comes from the operation's own command context.
                    ChartController controller = chartView.Model.Controller(context.CommandContext, 0u, 0u) as ChartController;
                    if (controller == null)
                    {
                        return;
                    }

                    IChartDataModelAccess chartDataModelAccess = controller.ChartDataModelAccess;

                    if (!(chartDataModelAccess is BaseChartDataObject dataObject))
                    {
                        return;
                    }

                    // Points are inserted only when the chart can supply data and the out flag is
                    // also true; CanInsertAsNewPoint reads that same flag as enabled.
                    if (chartDataModelAccess.CanProvideSelectedData(insertType, out bool chartSelectionChanged))
                    {
                        if (chartSelectionChanged)
                        {
                            // The qualifiers are materialized once, so the count used for progress
                            // and the status text matches the loop.
                            var chartPointsQualifiers = chartDataModelAccess.GetSelectedChartPointQualifiers(context.CommandContext).ToList();
                            progressMonitor.BeginTask(progressMonitor.TaskStatus, chartPointsQualifiers.Count);
                            int pointNumber = 1;
                            foreach (var chartPointQualifier in chartPointsQualifiers)
                            {
                                progressMonitor.TaskDetails = Message.Format("Processing point {0} / {1}", pointNumber, chartPointsQualifiers.Count);

                                switch (insertType)
                                {
                                    case enumPointTypes.ExploreRsAtThisPoint:
                                        // Chart points use the qualifier's text as the note.
                                        // Custom candidates take the ordered parameter values
                                        // instead of the keyed dictionary.
                                        InsertResponsePoint(context.CommandContext, progressMonitor, dataObject.Model, chartPointQualifier.ParameterValues, chartPointQualifier.Text);
                                        break;
                                    case enumPointTypes.Refinement:
                                        InsertPointToResponseSurfaceModel(context.CommandContext, progressMonitor, dataObject.Model, chartPointQualifier.ParameterValues, insertType);
                                        break;
                                    case enumPointTypes.Verification:
                                        InsertPointToResponseSurfaceModel(context.CommandContext, progressMonitor, dataObject.Model, chartPointQualifier.ParameterValues, insertType);
                                        break;
                                    case enumPointTypes.Custom:
                                        CreateCustomCandidate(context.CommandContext, progressMonitor, dataObject.Model, chartPointQualifier.ParameterValuesOrdered);
                                        break;
                                    case enumPointTypes.Standard:
                                        // A created design point is counted for the summary, as in
                                        // the table branches.
                                        DataReference createdDesignPoint = CreateDesignPointInProject(context.CommandContext, progressMonitor, dataObject.Model, chartPointQualifier.ParameterValues, chartPointQualifier.Text);
                                        if (createdDesignPoint != null)
                                        {
                                            designPointCreated_modelDataRef = createdDesignPoint;
                                            designPointCreated = true;
                                            designPointQuantity++;
                                        }
                                        break;
                                }

                                if (progressMonitor.ProgressStatus == ProgressStatus.Canceled || progressMonitor.ProgressStatus == ProgressStatus.Failed)
                                {
                                    break;
                                }

                                pointNumber++;
                                progressMonitor.UpdateTask(1);
                            }
                        }
                    }
                }

                // A single summary is posted for all design points. It names the point when
                // exactly one was created and gives the count otherwise.
                // designPointCreated_modelDataRef holds the last point that was created
                // successfully; failed creations are not counted.
                if (designPointCreated)
                {
                    // DP message
                    string message;
                    // One point is named by its display text, queried from the last created
                    // reference; otherwise only the count is given. Example: three creations give
                    // "3 Design Points have been created…".
                    if (designPointQuantity == 1)
                    {
                        string singleDesignPoint = (string)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context.CommandContext, designPointCreated_modelDataRef, "DisplayText");
                        message = Message.Format("The Design Point '{0}' has been created in the Parameter Set of the project.", singleDesignPoint);
                    }
                    else
                    {
                        message = Message.Format("{0} Design Points have been created in the Parameter Set of the project.", designPointQuantity);
                    }

                    // Send a message to the message dock
                    context.EventManager.PublishAndWait(
                        EventBuilder.BuildStandardMessageEvent(
                            MessageType.Information,
                            "OperationCompleted",
                            "InsertAsOperation",
                            message)
                            );
                }
            }
        }

        /// <summary>
        /// Offers copying chart values into the chart's response point only when the response
        /// surface feeding the chart is solved; in that case the chart data gives the answer. Other
        /// views return false with enabled left true. An unsolved response surface returns false
        /// with enabled cleared.
        /// </summary>
        public static bool CanCopyValueToResponsePoint(IQueryContext context, View view, out bool enabled)
        {
            enabled = true;
            ChartView chartView = view as ChartView;
            if (chartView != null && chartView.Model != null)
            {
                // As in CanInsertAsNewPoint, the controller is taken with the ambient
                // CurrentContext.
                ChartController controller = chartView.Model.Controller(CurrentContext.AsCommandContext, 0u, 0u) as ChartController;
                if (controller == null)
                {
                    return false;
                }

                IChartDataModelAccess chartDataModelAccess = controller.ChartDataModelAccess;
                var dataObject = chartDataModelAccess as BaseChartDataObject;
                if (dataObject == null)
                {
                    return false;
                }

                DataReference sourceModel = Commands.Addin.GetSourceEntity(context, dataObject.Model.Container, "ResponseSurfaceModel");
                if (sourceModel == null)
                {
                    return false;
                }

                // The solve status is read through a query on the response surface that is the
                // source of the chart model's container; a missing source hides the operation.
                enumMMSolveStatus status = (enumMMSolveStatus)GetEntityPropertyQuery.InvokeAndWait(context, sourceModel, "SolveStatus");

                if (status == enumMMSolveStatus.Solved)
                {
                    return chartDataModelAccess.CanCopyValuesToResponsePoint;
                }
                enabled = false;
            }

            return false;
        }

        /// <summary>
        /// Writes the parameter values of the first selected chart point into the chart data
        /// object's response point. Further selected points are ignored because of the break.
        /// </summary>
        public static void CopyValueToResponsePoint(GuiOperationContext context)
        {
            ChartView chartView = context.View as ChartView;
            if (chartView != null)
            {
                ChartController controller = chartView.Model.Controller(context.CommandContext, 0u, 0u) as ChartController;
                if (controller == null)
                {
                    return;
                }

                IChartDataModelAccess chartDataModelAccess = controller.ChartDataModelAccess;
                var dataObject = chartDataModelAccess as BaseChartDataObject;
                if (dataObject == null)
                {
                    return;
                }

                // The chart data's capability is checked again here, so a command that is no
                // longer applicable does nothing.
                if (chartDataModelAccess.CanCopyValuesToResponsePoint)
                {
                    // Only the first qualifier from the enumeration is used; an empty selection
                    // writes nothing.
                    foreach (var chartPoint in chartDataModelAccess.GetSelectedChartPointQualifiers(context.CommandContext))
                    {
                        SetParametersInResponsePointInvoker.InvokeAndWait(context.CommandContext, dataObject.ResponsePoint, chartPoint.ParameterValues);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Remaps values keyed by a child model's parameters onto the response surface that feeds
        /// the child model's container, matching parameters by their ID property. A response
        /// surface model passes through unchanged. False means no response surface source exists.
        /// With null values the result is true and rsParameterValues is null.
        /// </summary>
        private static bool ConvertFromChildModelToResponseSurfaceModel(IProtectedContext context, DataReference model, IDictionary<DataReference, string> parameterValues, out DataReference rsModel, out IDictionary<DataReference, string> rsParameterValues)
        {
            if (model.Type == "ResponseSurfaceModel")
            {
                rsModel = model;
                rsParameterValues = parameterValues;
            }
            else
            {
                rsModel = Commands.Addin.GetSourceEntity(context, model.Container, "ResponseSurfaceModel");
                rsParameterValues = null;

                if (rsModel == null)
                {
                    return false;
                }

                if (parameterValues != null)
                {
                    // Parameters are resolved in the response surface's evaluation container under
                    // a read lock on the child's container, which holds the keys' ID properties.
                    // If two keys resolve to the same response surface parameter, Dictionary.Add
                    // throws ArgumentException.
                    rsParameterValues = new Dictionary<DataReference, string>(parameterValues.Count);

                    EvaluationContainer rsModelContainer = Commands.Addin.GetEvaluationContainerObject(context, rsModel);

                    using (context.ContainerReadLock(model.Container))
                    {
                        foreach (KeyValuePair<DataReference, string> pair in parameterValues)
                        {
                            string id = (string)context.Project.GetProperty(pair.Key, "ID");
                            DataReference rsModelParameter = rsModelContainer.GetParameterDataReference(context, id);

                            rsParameterValues.Add(rsModelParameter, pair.Value);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Creates a design point in the project's parameter set from a model's input values. Each
        /// value is converted to the unit of the matching project parameter. Returns the new point,
        /// or null when creation returned nothing.
        /// </summary>
        private static DataReference CreateDesignPointInProject(IProtectedContext context, IProgressMonitor progressMonitor, DataReference model, IDictionary<DataReference, string> dxParameterValues, string note)
        {
            // The caller's dictionary is copied, so the constant-value overrides below leave it
            // unchanged.
            var dxAllParameterValues = new Dictionary<DataReference, string>(dxParameterValues);

            List<DataReference> dxInputs;
            using (context.ContainerReadLock(model.Container))
            {
                // The input list is read by the NoLock helper inside the read lock taken here.
                dxInputs = Commands.Addin.GetInputsFromContainerNoLock(context, model.Container);
            }

            foreach (var dxInput in dxInputs)
            {
                InputParameterDataObject inputParameter = context.Project.TryBind<InputParameterDataObject>(dxInput);

                // A disabled input is held at its constant value, which replaces any value from
                // the selection. Example: a constant of 2 with unit mm is stored as the invariant
                // string of a Quantity of 2 mm.
                if (!inputParameter.Enabled)
                {
                    double parameterConstantValue = Convert.ToDouble(inputParameter.ConstantValue, CultureInfo.InvariantCulture);
                    Quantity quantity = new Quantity(parameterConstantValue, inputParameter.Units);
                    if (dxAllParameterValues.ContainsKey(dxInput))
                    {
                        dxAllParameterValues[dxInput] = Convert.ToString(quantity, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        dxAllParameterValues.Add(dxInput, Convert.ToString(quantity, CultureInfo.InvariantCulture));
                    }
                }
            }

            // The point is created empty and only then filled; a null result skips all parameter
            // work.
            DataReference createdDesignPoint = CreateDesignPointCommand.InvokeAndWait(context, progressMonitor, false, false);
            if (createdDesignPoint == null)
            {
                return null;
            }

            Dictionary<DataReference, string> allDpParameterValues = new Dictionary<DataReference, string>();

            foreach (KeyValuePair<DataReference, string> kvp in dxAllParameterValues)
            {
                // Only keys of type InputParameter are transferred; any other keys in the values
                // are dropped.
                if (kvp.Key.Type != "InputParameter")
                {
                    continue;
                }

                DXParameterDataObject parameterDataObject = context.Project.TryBind<DXParameterDataObject>(kvp.Key);

                if (parameterDataObject != null)
                {
                    // Each DX parameter is traced through its adapted object to the project
                    // parameter; keys that do not bind, or that have no project parameter, are
                    // skipped silently.
                    DataReference projParameter = Commands.Addin.GetProjectParameterFromIParameterItf(context, parameterDataObject.AdaptedObject);

                    if (projParameter != null)
                    {
                        // A project parameter that no longer exists gets a warning on its
                        // container and is left out, while the rest of the point is still filled.
                        if (!projParameter.IsAlive)
                        {
                            context.EventManager.PublishAndWait(
                                EventBuilder.BuildStandardMessageEvent(
                                    MessageType.Warning,
                                    "PointDeleted",
                                    "InsertAsNewPoint",
                                    Message.Format("The parameter {0} has been removed. Its value can not be retained in the new Design Point.", parameterDataObject.IMID),
                                    parameterDataObject.Container.ContainerReference));
                            continue;
                        }

                        // The target unit is the unit of the project parameter's current value,
                        // or, when that value is empty, the user unit for the source unit.
                        // Example: a source of 10 mm with a project value in m is converted to
                        // 0.01 with unit m.
                        string projParameterValue = Convert.ToString(GetParameterValueQuery.InvokeAndWait(context, projParameter), CultureInfo.InvariantCulture);
                        Quantity sourceParameterValue = Quantity.Parse(kvp.Value);
                        double parameterValue = sourceParameterValue.Value;
                        string targetUnit = string.IsNullOrEmpty(projParameterValue) ? UnitsManager.ToUserUnit(sourceParameterValue.Unit) : Quantity.Parse(projParameterValue).Unit;

                        // A source value without a unit is kept as its bare number and only given
                        // the target unit.
                        if (!string.IsNullOrEmpty(sourceParameterValue.Unit))
                        {
                            parameterValue = UnitsManager.ConvertUnit(parameterValue, sourceParameterValue.Unit, targetUnit, parameterDataObject.QuantityName);
                        }

                        Quantity newParameterValue = new Quantity(parameterValue, targetUnit);

                        allDpParameterValues.Add(projParameter, newParameterValue.ToString());
                    }
                }
            }

            // All converted values are set in one command after the point exists; the note follows
            // only when it is not empty.
            SetParametersInDesignPointCommand.InvokeAndWait(context, createdDesignPoint, allDpParameterValues);

            if (!string.IsNullOrEmpty(note))
            {
                SetEntityPropertyCommand.InvokeAndWait(context, createdDesignPoint, "Note", note);
            }

            return createdDesignPoint;
        }

        /// <summary>
        /// Refinement needs a response surface with the Manual refinement type upstream of the
        /// model's container. It is refused when the upstream parametric context's data cache
        /// reports a direct custom output. A null model, or no response surface, gives false.
        /// </summary>
        private static bool CanCreateRefinementPoint(DataReference model, IQueryContext context)
        {
            if (model == null)
            {
                return false;
            }

            DataReference paramCtxtContainer = Commands.Addin.GetSourceEntity(context, model.Container, "ParametricContext");
            if (paramCtxtContainer != null)
            {
                var paramCtxDO = context.Project.TryBind<ParametricContextDataObject>(paramCtxtContainer);
                if (paramCtxDO != null && paramCtxDO.ParameterDataCache.HasDirectCustomOutput)
                {
                    return false;
                }
            }

            DataReference rsModel = Commands.Addin.GetSourceEntity(context, model.Container, "ResponseSurfaceModel");
            if (rsModel != null)
            {
                // The refinement type is read under the response surface container's read lock.
                using (context.ContainerReadLock(rsModel.Container))
                {
                    var refinementType = (ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType)context.Project.GetProperty(rsModel, "RefinementType");
                    return refinementType == ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.Manual;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends a row to the response surface's design points table (Refinement) or to its
        /// VerificationPoints table (Verification) and fills it with the given inputs; other types
        /// are ignored. A child model's values are remapped by parameter ID, as in
        /// ConvertFromChildModelToResponseSurfaceModel, but here a missing evaluation container
        /// also ends the call.
        /// </summary>
        private static void InsertPointToResponseSurfaceModel(IProtectedContext context, IProgressMonitor progressMonitor, DataReference model, IDictionary<DataReference, string> parameterValues, enumPointTypes insertType)
        {
            // insertType: execute operation only if it is a Refinement or Verification point
            if (insertType != enumPointTypes.Refinement && insertType != enumPointTypes.Verification)
            {
                return;
            }

            DataReference rsModel;
            IDictionary<DataReference, string> rsParameterValues = null;

            if (model.Type == "ResponseSurfaceModel")
            {
                rsModel = model;
                rsParameterValues = parameterValues;
            }
            else
            {
                rsModel = Commands.Addin.GetSourceEntity(context, model.Container, "ResponseSurfaceModel");
                if (rsModel == null)
                {
                    return;
                }

                if (parameterValues != null)
                {
                    rsParameterValues = new Dictionary<DataReference, string>(parameterValues.Count);

                    EvaluationContainer rsModelContainer = Commands.Addin.GetEvaluationContainerObject(context, rsModel);
                    if (rsModelContainer == null)
                    {
                        return;
                    }

                    using (context.ContainerReadLock(model.Container))
                    {
                        foreach (KeyValuePair<DataReference, string> pair in parameterValues)
                        {
                            string id = (string)context.Project.GetProperty(pair.Key, "ID");
                            DataReference rsModelParameter = rsModelContainer.GetParameterDataReference(context, id);

                            rsParameterValues.Add(rsModelParameter, pair.Value);
                        }
                    }
                }
            }

            // rsInputs sets the order in which enabled inputs receive column indexes below.
            List<DataReference> rsInputs;
            using (context.ContainerReadLock(rsModel.Container))
            {
                rsInputs = Commands.Addin.GetInputsFromContainerNoLock(context, rsModel.Container);
            }

            // A missing table, such as a surface without a VerificationPoints table, ends the call
            // before any row is created.
            EvaluationContainer rsEvalContainer = Commands.Addin.GetEvaluationContainerObject(context, rsModel);
            DataReference parametricTable = null;
            if (insertType == enumPointTypes.Refinement)
            {
                parametricTable = Commands.Addin.GetDesignPointsTable(context, rsModel, rsEvalContainer);
            }
            else if (insertType == enumPointTypes.Verification)
            {
                parametricTable = Commands.Addin.GetParametricTable(context, rsModel, "VerificationPoints", rsEvalContainer);
            }

            if (parametricTable == null)
            {
                return;
            }

            // The row is created empty first; its index is then derived from the table's row
            // count.
            CreateParametricTableRowCommand.InvokeAndWait(context, progressMonitor, parametricTable, null);

            int rowId;
            using (context.ContainerReadLock(parametricTable.Container))
            {
                rowId = (int)context.Project.GetProperty(parametricTable, "DimRow");
            }

            // DimRow counts the rows, and values go into the last row at index DimRow - 1; for
            // example, 5 rows after the insert gives row 4.
            rowId--;
            // With null values the row stays empty, but the success message is still posted.
            if (rsParameterValues != null)
            {
                // Columns follow only the enabled inputs: with A enabled, B disabled and C
                // enabled, A goes to column 0 and C to column 1. Each enabled input needs a value,
                // because the indexer throws KeyNotFoundException for a missing key.
                int columnId = 0;
                foreach (DataReference rsInput in rsInputs)
                {
                    var inputParameter = context.Project.TryBind<InputParameterDataObject>(rsInput);

                    if (inputParameter.Enabled)
                    {
                        SetParametricTableCellValueInvoker.InvokeAndWait(context, progressMonitor, parametricTable, rowId, columnId, rsParameterValues[rsInput]);
                        columnId++;
                    }
                }
            }

            // The message names the response surface's component and is attached to its container.
            string rsModelName = DXFrameworkExtensions.GetComponentName(rsModel.Container, context);
            string successMessage;
            if (insertType == enumPointTypes.Refinement)
            {
                successMessage = Message.Format("The Refinement Point has been inserted in the Response Surface component '{0}'", rsModelName);
            }
            else
            {
                successMessage = Message.Format("The Verification Point has been created in the Response Surface component '{0}'", rsModelName);
            }

            context.EventManager.PublishAndWait(
                    EventBuilder.BuildStandardMessageEvent(
                        MessageType.Information,
                        "OperationCompleted",
                        "InsertAsOperation",
                        successMessage,
                        rsModel.Container));
        }

        /// <summary>
        /// Creates a response point at the given values on the response surface that feeds the
        /// model, sets the note when one is given, and posts a message naming the point. Nothing
        /// happens when no response surface is found or creation returns null.
        /// </summary>
        private static void InsertResponsePoint(IProtectedContext context, IProgressMonitor progressMonitor, DataReference model, IDictionary<DataReference, string> parameterValues, string note)
        {
            if (ConvertFromChildModelToResponseSurfaceModel(context, model, parameterValues, out DataReference rsModel, out IDictionary<DataReference, string> rsParameterValues))
            {
                DataReference createdResponse = CreateResponsePointCommand.InvokeAndWait(context, progressMonitor, rsModel, basedOnResponsePoint: null, parameterValues: rsParameterValues);
                if (createdResponse == null)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(note))
                {
                    SetEntityPropertyCommand.InvokeAndWait(context, createdResponse, "Note", note);
                }

                string name = DXFrameworkExtensions.GetComponentName(rsModel.Container, context);
                string successMessage = Message.Format("The Response Point '{0}' has been created in the Response Surface component '{1}'", createdResponse.Name, name);
                context.EventManager.PublishAndWait(
                    EventBuilder.BuildStandardMessageEvent(
                        MessageType.Information,
                        "OperationCompleted",
                        "InsertAsOperation",
                        successMessage,
                        rsModel.Container));
            }
        }

        /// <summary>
        /// Creates a custom candidate in the given optimization model from the values, with an
        /// empty string as the fourth argument. It then posts the candidate's display text and
        /// component name as an information message. A null result posts nothing.
        /// </summary>
        private static void CreateCustomCandidate(IProtectedContext context, IProgressMonitor progressMonitor, DataReference model, IDictionary<DataReference, string> candidateValues)
        {
            DataReference candidate = CreateCustomCandidatePointCommand.InvokeAndWait(context, progressMonitor, model, string.Empty, candidateValues);

            if (candidate == null)
            {
                return;
            }

            // Echo the creation of entity
            string componentName = DXFrameworkExtensions.GetComponentName(model.Container, context);
            string entityName = (string)GetEntityPropertyQuery.InvokeAndWait(context, candidate, "DisplayText");
            string successMessage = Message.Format("The Custom Candidate Point '{0}' has been created in the Optimization component '{1}'", entityName, componentName);

            context.EventManager.PublishAndWait(
                    EventBuilder.BuildStandardMessageEvent(
                        MessageType.Information,
                        "OperationCompleted",
                        "InsertAsOperation",
                        successMessage,
                        model.Container));
        }
    }
}
