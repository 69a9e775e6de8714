#region Using directives

using System.Collections.Generic;
using System.Collections.ObjectModel;

using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI;
using Melmedex.Core.DataModel;
using static Melmedex.UI.Views.TableModel;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Attributes = Melmedex.UI.Attributes;

#endregion

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Resolves the parametric table behind the current selection in a tabular view, and splits the
    /// selected rows into those whose output values are editable and those whose output values are
    /// calculated.
    /// </summary>
    public class OutputValuesOperationsHelper
    {
        private readonly Melmedex.Core.Commands.IQueryContext _queryContext;
        private readonly TabularView _view;
        /// <summary>
        /// Stays null when the view is not a TabularView, its table model is not a DXTableModel, or
        /// no selected row maps to a sheet reference.
        /// </summary>
        private ParametricTableDataObject _tableObject = null;

        private List<int> _calculatedIndexes = new List<int>();
        private List<int> _editableIndexes = new List<int>();
        /// <summary>
        /// The split is computed lazily, on first access of any count or index property, then
        /// cached for the lifetime of this helper.
        /// </summary>
        private bool _doTheAccounts = true;

        public OutputValuesOperationsHelper(GuiInformationContext context)
        {
            _queryContext = context.QueryContext;
            _view = context.View as TabularView;
            RetrieveTableBehindSelectedSheet();
        }

        public OutputValuesOperationsHelper(GuiOperationContext context)
        {
            _queryContext = context.CommandContext;
            _view = context.View as TabularView;
            RetrieveTableBehindSelectedSheet();
        }

        /// <summary>
        /// True only for a custom DOE on the DesignPoints table, a response surface in Refinement
        /// mode on DesignPoints, or any response surface on VerificationPoints; every other case,
        /// including no selected model, is false.
        /// </summary>
        public bool OperationAvailableForSheet
        {
            get
            {
                if (_tableObject == null)
                    return false;

                DataReference designPoint = Addin.SelectedModel(_view.Workspace);
                if (designPoint != null)
                {
                    // TryBind may return a model that is neither a DOE nor a response surface, in
                    // which case both casts yield null and the getter falls through to false.
                    ModelDataObject model = _queryContext.Project.TryBind<ModelDataObject>(designPoint);
                    DOEModelDataObject doe = model as DOEModelDataObject;

                    // in case of custom DOE, the 'Calculated' column, contains Editable and Calculated
                    if (doe != null && _tableObject.Name == "DesignPoints")
                    {
                        if (doe.IsCustom(_queryContext))
                            return true;
                    }
                    else
                    {
                        ResponseSurfaceModelDataObject rsm = model as ResponseSurfaceModelDataObject;
                        if (rsm != null)
                        {
                            // the 'calculated' column of design points contains Editable and Calculated when
                            // refining the DOE.
                            if (_tableObject.Name == "DesignPoints")
                                return rsm.RefinementType == ResponseSurfaceModelDataObject.enumResponseSurfaceRefinementType.Refinement;

                            // the 'calculated' column of verification points always contains Editable and Calculated
                            else if (_tableObject.Name == "VerificationPoints")
                                return true;
                        }
                    }

                }
                return false;
            }
        }

        public bool OperationAvailableForView
        {
            get { return _view != null; }
        }

        public int CalculatedCount
        {
            get
            {
                // Every count and index accessor goes through this flag, so whichever is read
                // first fills both lists in a single pass.
                if (_doTheAccounts)
                    CountEditableAndCalculated();

                return _calculatedIndexes.Count;
            }
        }

        public ReadOnlyCollection<int> CalculatedIndexes
        {
            get
            {
                if (_doTheAccounts)
                    CountEditableAndCalculated();

                // The wrapper is a read-only view over the live list; a later recount assigns new
                // lists rather than clearing these, so a collection handed out earlier keeps its
                // contents.
                return new ReadOnlyCollection<int>(_calculatedIndexes);
            }
        }

        public int EditableCount
        {
            get
            {
                if (_doTheAccounts)
                    CountEditableAndCalculated();

                return _editableIndexes.Count;
            }
        }

        public ReadOnlyCollection<int> EditableIndexes
        {
            get
            {
                if (_doTheAccounts)
                    CountEditableAndCalculated();

                return new ReadOnlyCollection<int>(_editableIndexes);
            }
        }

        public DataReference ParametricTable
        {
            // Null when no table was resolved; the "all" operations pass this value to the command
            // as is.
            get { return _tableObject == null ? null : _tableObject.GetDataReference(); }
        }

        private void CountEditableAndCalculated()
        {
            // Cleared before the model check, so when the table model is not a DXTableModel the
            // lists stay empty and no recount is attempted.
            _doTheAccounts = false;
            var doTheAccountsModel = _view.TableModel as DXTableModel;
            if (doTheAccountsModel == null)
                return;

            _calculatedIndexes = new List<int>();
            _editableIndexes = new List<int>();

            // There is one input cell per row and the 'Calculated' column has a value per row. A hashset
            // is used to avoid that the current infrastructure trigger twice the same value.
            var doneSoFar = new HashSet<int>();

            // Use of the raw selected coordinate items because concurrent coordinates.viewrowindex and
            // coordinates.paramindex were not refreshed while operating 'Set All Output as Calculated', or
            // 'Set All Output as Editable', right after editing a value in the table
            foreach (var coordinate in _view.GetSelection<Coordinate>().Items)
            {
                // Deduplicates on Row, so a row with several selected cells is counted once; the
                // lists hold each tag's SheetRowIndex, not Row.
                if (doneSoFar.Add(coordinate.Row))
                {
                    DXCellTag tag = coordinate.GetTag<DXCellTag>();
                    // Selected rows with no design set behind them are in neither list, so they
                    // are left out of both counts.
                    if (tag != null && tag.DesignSet != null)
                    {
                        // A design set exists for the selected row.

                        // Identify which row is Calculated or Editable. Fill the lists of indexes accordingly.
                        if (tag.DesignSet.OutputValuesEditable)
                            _editableIndexes.Add(tag.SheetRowIndex);
                        else
                            _calculatedIndexes.Add(tag.SheetRowIndex);
                    }
                }
            }
        }

        private void RetrieveTableBehindSelectedSheet()
        {
            // Reset first so a failed lookup leaves the helper reporting the operation as
            // unavailable rather than keeping stale state.
            _tableObject = null;
            var model = _view == null ? null : _view.TableModel as DXTableModel;
            if (model == null)
                return;

            // A Design point associated to a sheet instance contains two sheets, but only one is selected by
            // the end user. If there are two selected coordinates in the sheet, at least one contains the
            // DataReference of the selected sheet. If not, try with the second coordinate.

            // Retrieve the first sheetRowIndex in the set of selected items
            var doneSoFar = new HashSet<int>();
            DataReference sheetReference;

            // Use of the raw selected coordinate items because concurrent GetSheetDataReference( selection.RowIndex ) or
            // coordinates.paramindex were not refreshed while operating 'Set Output as Calculated', or
            // 'Set Output as Editable' right after using the same operations on all the values.
            foreach (var coordinate in _view.GetSelection<Coordinate>().Items)
            {
                // the selected sheet is associated to one Design point among all sheet instances
                if (doneSoFar.Add(coordinate.ViewRowIndex))
                {
                    // Only the first selected row that yields a non-null sheet reference decides
                    // the table; rows tried before it that yield null are skipped.
                    sheetReference = model.GetSheetDataReference(coordinate.ViewRowIndex);

                    // Try to identify one design set associated to the selected design point
                    if (sheetReference != null)
                    {
                        _tableObject = _queryContext.Project.TryBind<ParametricTableDataObject>(sheetReference);
                        break;
                    }
                }
            }
        }
    }

    #region Pages

    [GuiOperation("Set All Output Values as Calculated")]
    [ContextMenuEntry(Priority = 14.1f, IsDefault = false)]
    [ToggleVisibility(typeof(Coordinate))]
    [Visibility(Attributes.AttributeOptions.Disable | Attributes.AttributeOptions.Hide |
                Attributes.AttributeOptions.ToggleVisibility)]
    [ApplicableView("TabularDataView")]
    public class SetAllOutputValuesAsCalculated : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            OutputValuesOperationsHelper helper = new OutputValuesOperationsHelper(context);
            // Passing false with no index list applies to the whole table, unlike the
            // single-selection variants, which pass explicit row indexes.
            SetOutputValuesEditableCommand.InvokeAndWait(context.CommandContext, helper.ParametricTable, false);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // An entry already hidden is never made visible here; the callback can only hide it
            // further.
            if (!context.Visible)
                return;

            OutputValuesOperationsHelper helper = new OutputValuesOperationsHelper(context);
            context.Visible = helper.OperationAvailableForView && helper.OperationAvailableForSheet;
        }
    }

    [GuiOperation("Set All Output Values as Editable")]
    [ContextMenuEntry(Priority = 14.1f, IsDefault = false)]
    [ToggleVisibility(typeof(Coordinate))]
    [Visibility(Attributes.AttributeOptions.Disable | Attributes.AttributeOptions.Hide |
                Attributes.AttributeOptions.ToggleVisibility)]
    [ApplicableView("TabularDataView")]
    public class SetAllOutputValuesAsEditable : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            OutputValuesOperationsHelper helper = new OutputValuesOperationsHelper(context);
            SetOutputValuesEditableCommand.InvokeAndWait(context.CommandContext, helper.ParametricTable, true);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;

            OutputValuesOperationsHelper helper = new OutputValuesOperationsHelper(context);
            context.Visible = helper.OperationAvailableForView && helper.OperationAvailableForSheet;
        }
    }

    [GuiOperation("Set Output Values as Calculated")]
    [ContextMenuEntry(Priority = 14.0f, IsDefault = false)]
    [ToggleVisibility(typeof(Coordinate))]
    [Visibility(Attributes.AttributeOptions.Disable | Attributes.AttributeOptions.Hide |
                Attributes.AttributeOptions.ToggleVisibility)]
    [ApplicableView("TabularDataView")]
    public class SetOutputValuesAsCalculated : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            OutputValuesOperationsHelper helper = new OutputValuesOperationsHelper(context);
            // Only rows currently editable are sent to be made calculated, so the command is never
            // called with an empty index list.
            if (helper.EditableCount > 0)
            {
                SetOutputValuesEditableCommand.InvokeAndWait(context.CommandContext, helper.ParametricTable, false, helper.EditableIndexes);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;

            OutputValuesOperationsHelper helper = new OutputValuesOperationsHelper(context);
            // Hidden when the selection holds no editable rows, since the operation would then
            // have nothing to change.
            if (helper.OperationAvailableForView && helper.OperationAvailableForSheet && helper.EditableCount > 0)
                context.Visible = true;
            else
                context.Visible = false;
        }
    }

    [GuiOperation("Set Output Values as Editable")]
    [ContextMenuEntry(Priority = 14.0f, IsDefault = false)]
    [ToggleVisibility(typeof(Coordinate))]
    [Visibility(Attributes.AttributeOptions.Disable | Attributes.AttributeOptions.Hide |
                Attributes.AttributeOptions.ToggleVisibility)]
    [ApplicableView("TabularDataView")]
    public class SetOutputValuesAsEditable : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            OutputValuesOperationsHelper helper = new OutputValuesOperationsHelper(context);
            // Mirror of the calculated case: only calculated rows are sent to be made editable.
            if (helper.CalculatedCount > 0)
            {
                SetOutputValuesEditableCommand.InvokeAndWait(context.CommandContext, helper.ParametricTable, true, helper.CalculatedIndexes);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;

            OutputValuesOperationsHelper helper = new OutputValuesOperationsHelper(context);
            if (helper.OperationAvailableForView && helper.OperationAvailableForSheet && helper.CalculatedCount > 0)
                context.Visible = true;
            else
                context.Visible = false;
        }
    }
    #endregion
}
