/*
 * Shows the tabular data of a curve fit in a table driven by the Property view's selection. When
 * that view selects a curve-fit property data tag, DoProcessSelection follows the curve fit
 * registry to the fitted data's tabular data and its first sheet, stores them in the
 * selected-sheet fields and passes them to the base through SetTabularData, after which
 * GetAvailableSheets yields only that sheet. CreateInstance attaches one model to a workspace, and
 * Instance later reads it back. Overrides hide "Quantity Type", allow edits only to seed value
 * columns, and show only the one dependent variable held in SelectedVariable. Each data cell is
 * tagged with a SelectionTag built from the Property view's selection.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities.Table;
using Melviren.TabularData;
using TabularDataDataImpl = Melviren.TabularData.Data.Implementation;
#endregion

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// TabularDataTableModel to support Curve fitting
    /// </summary>
    public class CurveFittingTableModel : TabularDataTableModel
    {
        /// <summary>
        /// Get the instance of <see cref="CurveFittingTableModel"/>. This function only make sense 
        /// AFTER creation instance and attache data to workspace.
        /// </summary>
        /// <param name="workspace">Where to find model</param>
        /// <returns>Instance of <see cref="CurveFittingTableModel"/>, or null if not exist</returns>
        internal static CurveFittingTableModel Instance(Workspace workspace)
        {
            // The lookup is keyed only by the generic type, so it finds whatever CreateInstance
            // attached to this same workspace.
            return workspace.GetCustomData<CurveFittingTableModel>();
        }

        /// <summary>
        /// Create instance of <see cref="CurveFittingTableModel"/> and attach to workspace.
        /// Call this function before attach any observer to the <see cref="CurveFittingTableModel"/>.
        /// </summary>
        /// <param name="workspace">Where to attache model</param>
        internal static void CreateInstance(Workspace workspace)
        {
            CurveFittingTableModel model = new CurveFittingTableModel();
            // The view is stored before the model is attached, so Label, CustomizeDataCell and
            // DoProcessSelection can reach the workspace through _view. If the view is missing or
            // is not a TabularView, _view stays null and DoProcessSelection then ignores every
            // selection.
            model._view = workspace.GetView("TabularDataView", false) as TabularView;
            workspace.AttachCustomData(model);
        }

        /// <summary>
        /// Create instance of <see cref="CurveFittingTableModel"/>. In most situation <see cref="CurveFittingTableModel"/>
        /// shouldn't be instantiate directly, Instead, use <see cref="System.Reflection.MethodInfo.Invoke(object, object[])"/>
        /// to invoke <see cref="TableModelFactory.GetTableModel"/> which will take care the whole creation process.
        /// 
        /// If there is any case that it needs to create instance directly, please override these function and make sure
        /// the behavior are same.
        /// </summary>
        /// <param name="tabularDataRef"></param>
        /// <param name="sheet"></param>
        public CurveFittingTableModel(DataReference tabularDataRef, ISheetInfo sheet)
            : base(tabularDataRef, sheet)
        {
            // Events are observed from the Property view, and DoProcessEvent compares the name of
            // a newly activated view with this value. The single-unit-per-column option is turned
            // off for this model.
            this._observedView        = "Property";
            this._useSingleUnitForColumn = false;
        }

        /// <summary>
        /// Used by CreateInstance. It sets the same two options as the other constructor but binds
        /// no data, so the table stays empty until a curve-fit selection arrives.
        /// </summary>
        public CurveFittingTableModel()
        {
            this._observedView        = "Property";
            this._useSingleUnitForColumn = false;
        }

        /// <summary>
        /// _selectedSheet, _selectedTabularData and _selectedTabularDataRef are filled together by
        /// GetCurveFitDataFromSelection. While _selectedSheet is non-null, GetAvailableSheets
        /// offers that sheet alone.
        /// </summary>
        protected ISheet          _selectedSheet;
        private ITabularData      _selectedTabularData;
        private DataReference     _selectedTabularDataRef;
        /// <summary>
        /// Holds the one dependent variable whose column IsVariableVisible keeps. Null means the
        /// base visibility rules apply unchanged.
        /// </summary>
        protected IVariableInfo   _selectedVar;

        /// <summary>
        /// Get/Set the variable selected cell belongs to
        /// </summary>
        protected IVariableInfo SelectedVariable
        {
            get { return this._selectedVar; }
            set
            {
                // Cached data is cleared only on a real change, because the set of visible columns
                // depends on this value. Observers are notified even when the value is the same.
                if (this._selectedVar != value)
                {
                    this._selectedVar = value;
                    this.ClearCacheData(true, true);
                }
                this.TriggerUpdate();
            }
        }

        /// <summary>
        /// Label to display in property view
        /// </summary>
        public override string Label
        {
            get
            {
                // The text comes from the Property view's grid, not from this table. With no view
                // or no bound data, the label is the no-data text.
                var propertyView = DetailModel.Instance(this._view?.Workspace).View;
                if (propertyView == null || this._tabularData == null)
                {
                    return View.NoData;
                }

                var gv   = propertyView.GridView;
                if (gv.SelectedCells.Count > 0)
                {
                    // The row is shown 1-based. A selection that starts at grid row index 0 is
                    // reported as row "1".
                    var sel = new Coordinate()
                    {
                        Row     = gv.SelectedCells[0].StartRowIndex + 1,
                        Column  = gv.SelectedCells[0].StartColumnIndex
                    };
                    return Locale.TableOfDetail(sel.Row.ToString(), "") + DetailModel.Instance(propertyView.Workspace).SelectedCellDisplayText;
                }
                return View.NoData;
            }
        }

        /// <summary>
        /// Sheets are chosen in priority order: the curve-fit sheet picked from the selection, then
        /// the property data matched with its definition, then the base list. A read lock on the
        /// container covers the whole enumeration. Each yield sits inside a suspend scope, so the
        /// lock is lifted while the caller handles the sheet and is taken again when enumeration
        /// resumes.
        /// </summary>
        protected override IEnumerable<ISheetInfo> GetAvailableSheets(DataReference tabularDataRef)
        {
            using (LockHelper.ContainerReadLock((IReadLockContainer)CurrentContext.AsQueryContext, tabularDataRef.Container))
            {
                if (this._selectedSheet != null)
                {
                    // The yield break stops enumeration after the single selected sheet, so
                    // neither fallback runs.
                    using (LockHelper.SuspendContainerLock((IReadLockContainer)CurrentContext.AsQueryContext, tabularDataRef.Container))
                    {
                        yield return this._selectedSheet as ISheetInfo;
                    }                   
                    yield break;
                }

                // This is used only when no curve-fit sheet is selected. The matched property data
                // is bound as the one sheet.
                DataReference propertyDataRef = Util.GetMatchedPropertyDataWithDefinition(CurrentContext.AsQueryContext, tabularDataRef);
                if (propertyDataRef != null)
                {
                    using (LockHelper.SuspendContainerLock((IReadLockContainer)CurrentContext.AsQueryContext, tabularDataRef.Container))
                    {
                        yield return CurrentContext.AsQueryContext.Project.Bind<ISheetInfo>(propertyDataRef);
                    }
                    yield break;
                }

                // This is the fallback when neither source above applies.
                foreach (ISheetInfo sheet in this.BaseGetAvailableSheets(tabularDataRef))
                {
                    using (LockHelper.SuspendContainerLock((IReadLockContainer)CurrentContext.AsQueryContext, tabularDataRef.Container))
                    {
                        yield return sheet;
                    }                    
                }
            }
        }

        /// <summary>
        /// Hook to the table model if the property view selection is the active curve fit property data
        /// </summary>
        protected override bool CanHookTableModel
        {
            get
            {
                // This reads the Property view of the globally active workspace, not of
                // this._view's workspace. Only the ACTIVE curve-fit type returns true; the HOOK
                // type returns false.
                var selectionTag = UIManager.Instance.GetActiveWorkspace().GetView("Property").GetSingleUISelection<SelectionTag>();
                if (selectionTag != null && selectionTag.SelectionType == SelectionTag.ESelectionType.CURVE_FIT_ACTIVE_PROP_DATA)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// This wraps the base call so the iterator above never uses the base keyword directly. C#
        /// warns that base access from inside an iterator body produces unverifiable code.
        /// </summary>
        private IEnumerable<ISheetInfo> BaseGetAvailableSheets(DataReference tabularDataRef)
        {
            return base.GetAvailableSheets(tabularDataRef);
        }

        /// <summary>
        /// Translate variable and column heades into UI strings
        /// </summary>
        protected override string TranslateText(string text)
        {
            // Variable and column header names are passed through the locale lookup before they
            // are shown.
            return Locale.GetVariableName(text);
        }

        /// <summary>
        /// Reset options, the override also updates the header row display and the read-only state
        /// </summary>
        protected override void ResetOptions()
        {
            // The header row is shown for each sheet only when there is at most one sheet, zero
            // included. With no sheet list it is hidden.
            base.ResetOptions();
            if (this._sheets != null)
                this.ShowHeaderRowForEachSheet = this._sheets.Count <= 1;
            else
                this.ShowHeaderRowForEachSheet = false;

            // The table is read-only when the container cannot be edited, or when the entity is
            // suppressed for editing. It is also read-only when the container is the project's and
            // a slave cell is being viewed.
            if (TabularDataRef != null)
                this.ReadOnly = !Util.IsEDContainerEditable(CurrentContext.AsQueryContext, TabularDataRef.Container)
                                || Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, this.TabularDataRef)
                                || Melmedex.EngineeringData.Commands.Util.IsProjectEDContainer(CurrentContext.AsQueryContext, TabularDataRef.Container) && EditEngineeringData.IsViewingSlaveEDCell;
        }

        protected override bool DoProcessEvent(Melmedex.Core.Events.IEvent eventInfo)
        {
            // When the Property view becomes active while showing the detail model, the event is
            // reported as handled without reaching the base.
            ActiveViewChangedEvent activeViewChangedEvent = eventInfo as ActiveViewChangedEvent;
            if (activeViewChangedEvent != null && activeViewChangedEvent.NewView.Name == this._observedView && 
                (activeViewChangedEvent.NewView as PropertyView).TableModel == DetailModel.Instance(activeViewChangedEvent.NewView.Workspace))
            {
                return true;
            }
            if (eventInfo.Name == EngineeringDataEvents.ContainerPropertyModified)
            {
                // The match is by container name against the event source. Read-only is worked out
                // again here from the first two conditions only; the slave-cell term used in
                // ResetOptions is not applied.
                if (TabularDataRef != null && TabularDataRef.IsAlive && TabularDataRef.Container.Name == eventInfo.Source)
                {
                    this.ReadOnly = !Util.IsEDContainerEditable(CurrentContext.AsQueryContext, TabularDataRef.Container)
                                    || Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, this.TabularDataRef);
                    return true;
                }
            }
            else if(eventInfo.Name == AssociationChangedEventInfo.EventName_AssociationAdded || eventInfo.Name == AssociationChangedEventInfo.EventName_AssociationRemoved)
            {
                // An association added to or removed from any entity in the same container can
                // change editability, so the read-only state is worked out again.
                DataReference entity = (DataReference)eventInfo.GetData(AssociationChangedEventInfo.EventDataKey_Entity);
                if (TabularDataRef != null && TabularDataRef.IsAlive && entity != null && entity.IsAlive && entity.Container == TabularDataRef.Container)
                {
                    this.ReadOnly = !Util.IsEDContainerEditable(CurrentContext.AsQueryContext, TabularDataRef.Container)
                                    || Melmedex.EngineeringData.Commands.Util.IsEntitySuppressedForEditing(CurrentContext.AsQueryContext, this.TabularDataRef);
                    return true;
                }
            }
            return base.DoProcessEvent(eventInfo);
        }

        protected override bool DoProcessSelection(Melmedex.Core.Events.IEvent eventInfo)
        {
            View currentView = null;
            UISelectionEvent selectionEvent = eventInfo as UISelectionEvent;

            // Only Property view selections from this model's own workspace are handled. All
            // others fall through to return false.
            if (this._view != null && selectionEvent != null && selectionEvent.View.Name == "Property" &&
                object.ReferenceEquals(selectionEvent.View.Workspace, this._view.Workspace))
            {
                currentView = selectionEvent.View;

                // if select table empty, clear tabuarData
                if (!selectionEvent.ContainsSelection<SelectionTag>() &&
                    (currentView as TableView).TableModel == DetailModel.Instance(currentView.Workspace))
                {
                    this.SetTabularData(null, null);
                    this.SetSelectedVariable(null);
                    return true;
                }

                View originalDetailView = selectionEvent.View.Workspace.GetView("TabularDataView");
                // Should have only one selection in Property View
                foreach (SelectionTag selectionTag in selectionEvent.GetSelection<SelectionTag>())
                {
                    // The first curve-fit tag returns at once. Any other tag type clears the data
                    // and the loop moves on to the next tag.
                    switch (selectionTag.SelectionType)
                    {
                        case SelectionTag.ESelectionType.CURVE_FIT_ACTIVE_PROP_DATA:
                        case SelectionTag.ESelectionType.CURVE_FIT_HOOK_PROP_DATA:
                            {
                                // If the registry chain cannot be resolved, all three selected
                                // fields are reset. This matters because GetAvailableSheets would
                                // otherwise keep offering a stale sheet.
                                if (!this.GetCurveFitDataFromSelection(selectionTag))
                                {
                                    this._selectedSheet = null;
                                    this._selectedTabularData = null;
                                    this._selectedTabularDataRef = null;
                                    this.SetTabularData(null, null);
                                    this.SetSelectedVariable(null);
                                    return true;
                                }
                                // The sheet is stored before the selected variable is reset,
                                // because SetSelectedVariable clears its result when no sheet is
                                // set. The base receives a one-sheet list with the curve-fit data,
                                // and cached cells are dropped before observers are notified.
                                this.SetSelectedSheet(this._selectedSheet);
                                this.SetSelectedVariable(null);
                                List<ISheetInfo> sheets = new List<ISheetInfo>();
                                sheets.Add(_selectedSheet as ISheetInfo);
                                this.SetTabularData(_selectedTabularDataRef, sheets);
                                this.ClearCacheData(true, true);
                                this.TriggerUpdate();
                                return true;
                            }
                    }
                    // For a tag that is not a curve-fit type, the data is unbound and the sheet
                    // and data fields are cleared. The method still returns false unless a later
                    // tag returns first.
                    this.SetTabularData(null, null);
                    this.SetSelectedVariable(null);
                    this._selectedSheet = null;
                    this._selectedTabularData = null;
               }
            }
            return false;
        }

        /// <summary>
        /// Set the selected sheet
        /// </summary>
        /// <param name="propData">parameters</param>
        protected void SetSelectedSheet(ISheet propData)
        {
            this._selectedSheet = propData;
        }

        /// <summary>
        /// Set the selected variable. if not dependent or if not right selection type, won't feed CurveFittingDetailView
        /// </summary>
        /// <param name="selectionTag">parameters</param>
        protected void SetSelectedVariable(SelectionTag selectionTag)
        {
            // The variable is cleared for a null tag, a tag without a variable reference, or no
            // selected sheet. For a tag that is not a variable type, the method returns early and
            // the current variable is kept unchanged.
            if (selectionTag == null || selectionTag.VariableDataReference == null || this._selectedSheet == null)
            {
                this.SelectedVariable = null;
                return;
            }
            if (selectionTag.SelectionType != SelectionTag.ESelectionType.ActiveVariable && 
                selectionTag.SelectionType != SelectionTag.ESelectionType.Variable &&
                selectionTag.SelectionType != SelectionTag.ESelectionType.EditableVariable &&
                selectionTag.SelectionType != SelectionTag.ESelectionType.EditableActiveVariable
                )
            {
                return;
            }

            // Only a dependent variable is kept. An independent one clears the selection, since
            // independent columns are always visible anyway.
            IDataVariable variable = CurrentContext.AsQueryContext.Project.TryBind<IDataVariable>(selectionTag.VariableDataReference);
            if (variable.Dependent == true)
            {
                this.SelectedVariable = variable;
            }
            else
            {
                this.SelectedVariable = null;
            }
        }

        /// <summary>
        /// Get data for hosting binding value
        /// </summary>
        /// <param name="row">index of row</param>
        /// <param name="column">index of column</param>
        /// <returns>cell info</returns>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            return base.GetCellData(row, column);
        }

        public override bool SetCellValue(Row row, Column column, string value)
        {
            // The base result is returned as is. Cached cells are cleared and observers are
            // notified in every case, so the table is rebuilt from the data after each edit
            // attempt.
            bool ret = base.SetCellValue(row, column, value);
            this.ClearCacheData(true, true);
            this.TriggerUpdate();
            return ret;
        }

        /// <summary>
        /// Check if variable is visible on certain sheet, CurveFitting UI needs extra.
        /// </summary>
        /// <param name="sheet">parameters</param>
        /// <param name="var">parameters</param>
        /// <returns>true if the variable is visible</returns>
        protected override bool IsVariableVisible(ISheetInfo sheet, IVariableInfo var)
        {
            //don't display internal variable "Quantity Type"
            if (var.Name == "Quantity Type")
                return false;
            bool visible = true;
            // With a selected dependent variable X, the shown columns are the independent
            // variables the base allows, plus X. X is kept even if the base would hide it, and
            // every other dependent variable is hidden.
            if (this._selectedVar == null)
            {
                visible = base.IsVariableVisible(sheet, var);
            }
            else
            {
                visible = (var.Dependent == false && base.IsVariableVisible(sheet, var)) || object.ReferenceEquals(var, this._selectedVar);
            }
            return visible;
        }

        /// <summary>
        /// Only seed values may be edited
        /// </summary>
        /// <param name="sheet">parameters</param>
        /// <param name="varInfo">parameters</param>
        /// <returns>true if the variable is read only</returns>
        protected override bool IsVariableReadOnly(ISheetInfo sheet, IVariableInfo varInfo)
        {
            // These two variables follow the base rule. Every other variable is read-only whatever
            // the base says.
            if (varInfo.Name == "Seed Value" || varInfo.Name == "Fix Seed Value")
            {
                return base.IsVariableReadOnly(sheet, varInfo);
            }

            return true;
        }

        /// <summary>
        /// Is value acceptable
        /// </summary>
        /// <param name="sheet">parameters</param>
        /// <param name="varInfo">parameters</param>
        /// <param name="index">parameters</param>
        /// <param name="value">parameters</param>
        /// <returns>always true</returns>
        protected override bool IsValueAcceptable(ISheetInfo sheet, IVariableInfo varInfo, int index, string value)
        {
            return true;
        }

        /// <summary>
        /// Return if operation is supported in this table model
        /// </summary>
        /// <param name="operation">parameters</param>
        /// <param name="row">parameters</param>
        /// <param name="column">parameters</param>
        /// <returns>true if the operation is supported</returns>
        public override bool IsOperationSupported(TableModelOptions operation, Row row, Column column)
        {
            // Column deletion is refused. Every other operation defers to the base.
            if (operation == TableModelOptions.DeleteColumn)
            {
                return false;
            }
            return base.IsOperationSupported(operation, row, column);
        }

        protected override bool AllowDeleteFilter(ITabularData uniqueData, ISheetInfo sheet, int filterIndex, string filter)
        {
            // Filters shown in the filter table can never be deleted through this model.
            return false;
        }

        public override Column.ColumnFilter FilterOption(int columnIndex)
        {
            // There are no filters until a curve-fit sheet has been selected.
            if (this._selectedSheet == null)
                return Column.ColumnFilter.None;
            // This walks to the last sheet of the selected data. GetCurveFitDataFromSelection
            // takes the first sheet, and the two agree when the data has exactly one sheet.
            ISheetInfoIter iter = this._selectedTabularData.GetSheetInfoIter();
            ISheetInfo sheet = null;
            while (iter.MoveNext())
            {
                sheet = iter.Current;
            }
            IDataVariable variableInfo = this.GetVariableInfo(sheet, columnIndex) as IDataVariable;
            // Filter editing is offered only for independent data variables that are not the
            // primary variable. For example, a primary temperature column gets None while another
            // independent column gets Edit.
            if (variableInfo == null || variableInfo.Dependent == true)
                return Column.ColumnFilter.None;
            // primary variable can't be filter
            if (object.ReferenceEquals(this._selectedTabularData.GetPrimaryVariableInfo(sheet), variableInfo))
                return Column.ColumnFilter.None;
            return Column.ColumnFilter.Edit;
        }

        protected override bool ShowFilterTable
        {
            // The filter table is always shown, whatever the base would choose.
            get { return true; }
        }

        /// <summary>
        /// Clears the table if the tabular data is missing or has been disposed
        /// </summary>
        protected internal void EDTabularDataSanityCheck()
        {
            // The data is unbound when it is null, is not an EDBaseClass, or has been disposed.
            if (this._tabularData == null || !(this._tabularData is EDBaseClass) || (this._tabularData as EDBaseClass).disposed )
            {
                this.SetTabularData(null, null);
            }
        }


        internal void TriggerUpdate()
        {
            // This pushes an UPDATE event to every observer of the model. SelectedVariable,
            // DoProcessSelection and SetCellValue use it after changing state.
            this.NotifyObservers(ViewModelEvent.UPDATE);
        }

        /// <summary>
        /// The path runs: property data reference, then the registered curve fitter, then the
        /// fitted data reference, then the CurveFitDataObject, then its tabular data reference,
        /// then the bound ITabularData. A null at any step returns false and changes no field.
        /// </summary>
        private bool GetCurveFitDataFromSelection(SelectionTag selectionTag)
        {
            if (selectionTag != null)
            {
                if (selectionTag.SelectionType == SelectionTag.ESelectionType.CURVE_FIT_ACTIVE_PROP_DATA ||
                    selectionTag.SelectionType == SelectionTag.ESelectionType.CURVE_FIT_HOOK_PROP_DATA)
                {
                    DataReference propDataDataRef = selectionTag.PropertyDataDataReference;
                    if (propDataDataRef != null)
                    {
                        CurveFitRegistry registry = Melmedex.EngineeringData.Commands.CurveFitManager.Instance.GetRegisteredCurveFitter(propDataDataRef);
                        if (registry != null)
                        {
                            var curveFitDataRef = registry.CurveFittedDataReference;
                            if (curveFitDataRef != null)
                            {
                                var curveFitData = CurrentContext.AsQueryContext.Project.TryBind<CurveFitDataObject>(curveFitDataRef);
                                if (curveFitData != null)
                                {
                                    var curveFitTabularDataRef = curveFitData.CurveFitData;
                                    if (curveFitTabularDataRef != null)
                                    {
                                        var curveFitTabularData = CurrentContext.AsQueryContext.Project.TryBind<ITabularData>(curveFitTabularDataRef);
                                        if (curveFitTabularData != null)
                                        {
                                            // These fields are set as soon as the tabular data
                                            // binds. The method returns true from here even when
                                            // no sheet is found, and in that case _selectedSheet
                                            // keeps its previous value.
                                            this._selectedTabularData = curveFitTabularData;
                                            this._selectedTabularDataRef = curveFitTabularDataRef;

                                            // Curve fit data should only have one sheet
                                            ISheetInfoIter iter = this._selectedTabularData.GetSheetInfoIter();
                                            ISheetInfo sheet = null;
                                            while (iter.MoveNext())
                                            {
                                                sheet = iter.Current;
                                                break;
                                            }
                                            if (sheet != null)
                                            {
                                                // The concrete TabularData type is needed to turn
                                                // the sheet info into an ISheet.
                                                TabularDataDataImpl.TabularData uniqueData = this._selectedTabularData as TabularDataDataImpl.TabularData;
                                                this._selectedSheet = uniqueData.GetSheet(sheet);
                                            }

                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        protected override void CustomizeDataCell(ISheetInfo sheet, IVariableInfo variable, IVariableDataIter varDataIter, int rowIndexInTable, TableCellInfo cell)
        {
            // The base customisation runs first, so the tag set below replaces any tag the base
            // put on the cell.
            base.CustomizeDataCell(sheet, variable, varDataIter, rowIndexInTable, cell);
            SelectionTag viewSelection = DetailModel.Instance(this._view?.Workspace).View.GetSingleUISelection<SelectionTag>();
            // Cells are tagged only when the Property view's selection has a source key and is one
            // of the two curve-fit types.
            if (viewSelection == null || viewSelection.SourceKey == null)
            {
                return;
            }
            if (viewSelection.SelectionType != SelectionTag.ESelectionType.CURVE_FIT_ACTIVE_PROP_DATA &&
                viewSelection.SelectionType != SelectionTag.ESelectionType.CURVE_FIT_HOOK_PROP_DATA)
            {
                return;
            }
            SelectionTag newSelection = new SelectionTag(CurrentContext.AsCommandContext, viewSelection, viewSelection.CurveFitRegistry);
            if (variable.Name == "Temperature")
            {
                CurveFitDataObject proDO = CurrentContext.AsQueryContext.Project.TryBind<CurveFitDataObject>(viewSelection.SourceKey.SourceData);
                // A temperature cell with no data iterator, or whose value cannot be read as a
                // double, returns before the tag is set.
                if (varDataIter == null)
                {
                    return;
                }
                double value = 0.0;
                try
                {
                    value = varDataIter.GetAsDouble();
                }
                catch (Exception)
                { 
                    return; 
                }
                // The cell value is taken as degrees Celsius. For example, 25.0 becomes
                // Quantity(25, "C"), stored in a one-entry map under the selection's source data,
                // and this map forms the new SourceKey for this cell's tag.
                Quantity quantity = new Quantity(value, "C");
                Dictionary<DataReference, Quantity> varValueDic = new Dictionary<DataReference, Quantity>();
                varValueDic.Add(viewSelection.SourceKey.SourceData, quantity);
                SourceKey source = new SourceKey(viewSelection.SourceKey.SourceData, true, varValueDic);
                newSelection.SourceKey = source;
            }
            // Cells other than temperature get the new tag with the source key it was built with;
            // temperature cells get the per-row key set above.
            cell.Tag = newSelection;
        }
    }
}
