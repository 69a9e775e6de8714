/*
 * Backs a four-column property table that lists the parameters of the one selected MapdlInputFile
 * and lets the user mark each as a published input or output. A single-item selection in the Data
 * view, seen through Receive, sets currentRef and attaches this model to the Property view, while
 * any other selection detaches it. The table reads rows and cells from the input file's Parameters
 * list and writes edits through unpublish and publish commands. Framework create, delete and
 * modify events then ask the observers to redraw when they touch parameters or the setup's input
 * files.
 */
using Melmedex.MELMEDEX.Commands;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.DataModel;
using Melmedex.UI.Views;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.ParameterManager.Queries;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.Utilities.Table;
using CoreEvents = Melmedex.Core.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.ParameterManager.Data;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Units;
using TableModel = Melmedex.UI.Views.TableModel;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MELMEDEX.GUI
{
    /// <summary>
    /// The model for the MELMEDEX parameter table which lists MELMEDEX parameters and corresponding metadata.
    /// </summary>
    internal class TableModel : Melmedex.UI.Views.TableModel, CoreEvents.IEventObserver
    {
        private TableView tableView;
        /// <summary>
        /// Gets or sets the table view.
        /// </summary>
        public TableView View
        {
            get
            {
                return tableView;
            }
            set
            {
                tableView = value;
            }
        }
        
        /// <summary>
        /// Row 0 holds the fixed column titles, and each later row maps to parameters[row.Index -
        /// 1]; for example, row 3 shows the third parameter. Column 0 shows the name, column 1 the
        /// value, and columns 2 and 3 the Input and Output flags.
        /// </summary>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            TableCellInfo cellData;

            if (row.Index == 0) //titles
            {
                switch (column.Index)
                {
                    case 0:
                        cellData = new TableCellInfo("APDL Parameter", true);
                        break;
                    case 1:
                        cellData = new TableCellInfo("Initial Value", true);
                        break;
                    case 2:
                        cellData = new TableCellInfo("Input", true);
                        break;
                    case 3:
                        cellData = new TableCellInfo("Output", true);
                        break;
                    default:
                        // Only four columns exist, matching GetColumns, so any other index in the
                        // title row is rejected.
                        throw new ArgumentOutOfRangeException("column");
                }
                return cellData;
            }
            if (currentRef != null)
            {
                List<DataReference> parameters;
                DataReference parameter;

                // The read lock covers only the fetch of the parameter list; the later queries run
                // after it is released.
                using (CurrentContext.AsQueryContext.ContainerReadLock(currentRef.Container))
                {
                    parameters = CurrentContext.AsQueryContext.Project.Bind<IMelmedexInputFile>(currentRef).Parameters;
                    parameter = parameters[row.Index - 1];
                }
                // A non-empty result means the parameter is already published, and its first entry
                // decides whether it is an input or an output.
                DataReferenceSet linkedParameterObjects =
                    GetParametersForEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext,
                        parameter, "Value");

                if (column.Index == 0)
                {
                    var apdlParameterName = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, parameter, "DisplayText");
                    cellData = new TableCellInfo(apdlParameterName, true);
                }
                else if (column.Index == 1)
                {
                    // Defaulting to AssignAndOutput makes an unpublished parameter behave like an
                    // input in the checks below.
                    var paramUsage = ParameterUsage.AssignAndOutput;
                    if (linkedParameterObjects.Count > 0)
                        paramUsage = DataModelHelper.GetProperty<ParameterUsage>(CurrentContext.AsQueryContext, linkedParameterObjects[0], "Usage");

                    Quantity currentValue = DataModelHelper.GetProperty<Quantity>(CurrentContext.AsQueryContext, parameter, "Value");

                    // A published output has no editable initial value, so its cell is blank and
                    // read-only; every other case shows the stored quantity's value.
                    if (linkedParameterObjects.Count > 0 && paramUsage == ParameterUsage.Output)
                    {
                        cellData = CreateEmptyReadOnlyCell();
                    }
                    else
                    {
                        cellData = new TableCellInfo(currentValue.Value, true);
                    }
                }
                else if (column.Index == 2 || column.Index == 3)
                {
                    var paramUsage = ParameterUsage.AssignAndOutput;

                    if (linkedParameterObjects.Count > 0)
                        paramUsage = DataModelHelper.GetProperty<ParameterUsage>(CurrentContext.AsQueryContext, linkedParameterObjects[0], "Usage");

                    // For example, a published parameter with usage AssignAndOutput shows Input
                    // checked and Output unchecked, while an unpublished one shows both unchecked.
                    if (column.Index == 2)
                        cellData = new TableCellInfo(linkedParameterObjects.Count > 0 && paramUsage != ParameterUsage.Output, false);
                    else // 3
                        cellData = new TableCellInfo(linkedParameterObjects.Count > 0 && paramUsage == ParameterUsage.Output, false);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("column");
                }
            }
            else
            {
                cellData = new TableCellInfo("Hello");
            }
            return cellData;
        }

        /// <summary>
        /// Only the name column is sortable, and it compares without regard to case.
        /// </summary>
        public override List<Column> GetColumns()
        {
            var columns = new List<Column>();

            var column = new Column(string.Empty, 0);
            column.IsSortable = column.IsSortable = true;
            column.SortingMethod = Column.ColumnSortingMethod.Case_Insensitive;
            columns.Add(column);

            columns.Add(new Column(string.Empty, 1));

            columns.Add(new Column(string.Empty, 2));
            columns.Add(new Column(string.Empty, 3));

            return columns;
        }

        public override List<Row> GetRows()
        {
            var rows = new List<Row>();

            // With no input file selected, or one whose reference is no longer alive, the table is
            // empty; otherwise it has one read-only title row plus one row per parameter.
            if (currentRef == null || !currentRef.IsAlive)
                return rows;

            using (CurrentContext.AsQueryContext.ContainerReadLock(currentRef.Container))
            {
                var parameters = (List<DataReference>)CurrentContext.AsQueryContext.Project.GetProperty(currentRef, "Parameters");

                // The title row is index 0, so parameter rows start at 1 to keep the row.Index - 1
                // lookup in GetCellData and SetCellValue aligned.
                rows.Add(new Row(string.Empty, 0, Row.RowStyle.READ_ONLY));

                for (var i = 0; i < parameters.Count; i++)
                {
                    rows.Add(new Row(string.Empty, i + 1));
                }
            }

            return rows;
        }

        /// <summary>
        /// Only the Input and Output checkbox columns accept edits; they return true, and edits to
        /// any other column, or edits with no file selected, return false.
        /// </summary>
        public override bool SetCellValue(Row row, Column column, string value)
        {
            if (currentRef != null)
            {
                DataReference parameter;
                using (CurrentContext.AsQueryContext.ContainerReadLock(currentRef.Container))
                {
                    var parameters = (List<DataReference>)CurrentContext.AsQueryContext.Project.GetProperty(currentRef, "Parameters");
                    parameter = parameters[row.Index - 1];
                }

                if (column.Index == 2)
                {
                    // Any existing publication is removed first, so ticking Input on an output
                    // parameter switches it rather than leaving two entries; an unticked box just
                    // leaves it unpublished.
                    var parameterUse = GetParametersForEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext, parameter, "Value");
                    if(parameterUse.Count > 0)
                        UnpublishMapdlParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext, currentRef, parameter.BaseName);

                    // bool.Parse accepts only "True" or "False" (any case) and throws a
                    // FormatException on other text; the final false argument publishes the
                    // parameter as an input.
                    if (bool.Parse(value))
                        PublishMapdlParameterInvoker.InvokeAndWait(CurrentContext.AsCommandContext, currentRef, parameter.BaseName, false);

                    return true;
                }
                else if(column.Index == 3)
                {
                    var parameterUse = GetParametersForEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext, parameter, "Value");
                    if (parameterUse.Count > 0)
                        UnpublishMapdlParameterCommand.InvokeAndWait(CurrentContext.AsCommandContext, currentRef, parameter.BaseName);

                    if (bool.Parse(value))
                        PublishMapdlParameterInvoker.InvokeAndWait(CurrentContext.AsCommandContext, currentRef, parameter.BaseName, true);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only selection events from the Data view matter; a cleared selection or one with more or
        /// fewer than one item detaches the model from the Property view.
        /// </summary>
        public void Receive(IEvent eventInfo)
        {
            var selectionEvent = eventInfo as UISelectionEvent;
            if (selectionEvent != null && selectionEvent.View is DataView)
            {
                if (selectionEvent.GetChange<DataReference>() == UISelectionChange.Clear || selectionEvent.GetSelection<DataReference>().Count != 1)
                {
                    UnhookViewModel(selectionEvent.View);
                    return;
                }
                else
                {
                    var dref = selectionEvent.GetSelection<DataReference>()[0];
                    UpdateViews(dref, selectionEvent.View);
                }
            }
        }

        private DataReference currentRef;

        /// <summary>
        /// The UI event subscription is guarded so the model is registered as an observer once,
        /// while the three framework handlers are attached on each call.
        /// </summary>
        internal void StartEventListening()
        {
            if (!UIManager.Instance.EventManager.IsObserverSubscribed(this))
                UIManager.Instance.EventManager.Subscribe(this);

            FrameworkEvents.Instance.EntitiesCreated += InstanceOnEntitiesCreated;
            FrameworkEvents.Instance.EntityModified += InstanceEntityModified;
            FrameworkEvents.Instance.EntitiesDeleted += InstanceEntitiesDeleted;
        }

        /// <summary>
        /// Undoes StartEventListening, so that method must be called first for the handler removals
        /// to match.
        /// </summary>
        internal void StopEventListening()
        {
            if (UIManager.Instance.EventManager.IsObserverSubscribed(this))
                UIManager.Instance.EventManager.Unsubscribe(this);

            FrameworkEvents.Instance.EntitiesCreated -= InstanceOnEntitiesCreated;
            FrameworkEvents.Instance.EntityModified -= InstanceEntityModified;
            FrameworkEvents.Instance.EntitiesDeleted -= InstanceEntitiesDeleted;
        }

        internal void TriggerUpdate()
        {
            NotifyObservers(ViewModelEvent.UPDATE);
        }

        protected override void SaveForContext(View view, IDictionary<string, object> dict)
        {
            base.SaveForContext(view, dict);
        }

        protected override void RestoreContext(View view, IDictionary<string, object> dict)
        {
            base.RestoreContext(view, dict);
        }

        /// <summary>
        /// The refresh happens only when every created entity lives in the parameter manager's
        /// parameters container and at least one of them is a Parameter; a single entity from
        /// another container stops the check.
        /// </summary>
        private void InstanceOnEntitiesCreated(object sender, FrameworkEventArgs frameworkEventArgs)
        {
            var dataRefSet = frameworkEventArgs.EventInformation.GetData("Entities") as DataReferenceSet;
            if (dataRefSet == null || !dataRefSet.Any())
            { return; }
            foreach (var dataReference in dataRefSet)
            {
                if (dataReference.Container.Type != "Melmedex.ParameterManager.ParameterManagerAddin:parameters")
                {
                    return;
                }
            }
            {
                var hasParameters = HasParameter(dataRefSet);
                if (hasParameters)
                {
                    NotifyObservers(ViewModelEvent.UPDATE);
                }
            }
        }

        /// <summary>
        /// Reacts only when a MapdlSetup entity in the setup container reports a change to its
        /// InputFiles property, since that can change which file and parameters the table shows.
        /// </summary>
        private void InstanceEntityModified(object sender, FrameworkEventArgs frameworkEventArgs)
        {
            var entity = frameworkEventArgs.EventInformation.GetData("Entity") as DataReference;
            if (entity == null)
                return;

            if (entity.Container.Type != "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup")
                return;

            if (entity.Type != "MapdlSetup")
                return;

            var inputFileChanged = false;

            var propertiesChanged = (ReadOnlyCollection<string>)frameworkEventArgs.EventInformation.GetData("Properties");
            if (propertiesChanged != null)
            {
                if (propertiesChanged.Contains("InputFiles"))
                {
                    inputFileChanged = true;
                }
            }

            if (!inputFileChanged)
                return;

            // The workspace is reached through View, so nothing happens until a TableView has been
            // assigned.
            if (View == null)
                return;

            var dataView = View.Workspace.GetView("Data", true) as DataView;
            if (dataView == null)
                return;

            var selection = dataView.GetSelection<DataReference>();

            // A single selected Data item is fed back through UpdateViews; the redraw below runs
            // whatever the selection count.
            if (selection.Count == 1)
            {
                var dref = selection[0];
                UpdateViews(dref, tableView);
            }


            TriggerUpdate();
        }

        /// <summary>
        /// Returns false whenever no input file is selected, so entity events never cause a refresh
        /// while the table is detached.
        /// </summary>
        private bool HasParameter(IEnumerable<DataReference> drefSet)
        {
            if (currentRef != null)
            {
                foreach (var dRef in drefSet)
                {
                    if (dRef.Type == "Parameter")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void InstanceEntitiesDeleted(object sender, FrameworkEventArgs e)
        {
            var dataRefSet = e.EventInformation.GetData("Entities") as DataReferenceSet;
            if (dataRefSet == null || !dataRefSet.Any())
            {return;}
            foreach (var dataRef in dataRefSet)
            {
                if (dataRef.Container.Type != "Melmedex.ParameterManager.ParameterManagerAddin:parameters")
                {
                    return;
                }
            }
            {
                var hasParameters = HasParameter(dataRefSet);
                if (hasParameters)
                {
                    NotifyObservers(ViewModelEvent.UPDATE);
                }
            }
        }

        /// <summary>
        /// Selecting a MapdlInputFile makes it the current file and moves the Property view onto
        /// this model, dropping the schematic's property translator; any other type detaches the
        /// model and puts the translator back.
        /// </summary>
        private void UpdateViews(DataReference dataRefSelection, View view)
        {
            if (dataRefSelection.Type == "MapdlInputFile")
            {
                currentRef = dataRefSelection;
                var propView = (PropertyView)view.Workspace.GetView("Property", true);
                if (propView != null)
                {
                    var projectSchematicView = (Melmedex.ProjectSchematic.View.ProjectSchematicView)view.Workspace.GetView("ProjectSchematic", true);
                    if (projectSchematicView != null)
                    {
                        Addin.UnregisterPropertyTranslatorForProjectSchematicView(projectSchematicView);
                    }

                    // If the Property view already shows this model, assigning it again is skipped
                    // and a redraw is requested instead.
                    if (object.ReferenceEquals(propView.TableModel, this))
                    {
                        TriggerUpdate();
                        return;
                    }

                    // When no Property view exists, currentRef is still set but the model is not
                    // attached to any view.
                    propView.TableModel = this;

                    return;
                }
            }
            else
            {
                UnhookViewModel(view);
                var projectSchematicView = view.Workspace.GetView("ProjectSchematic", true);
                if (projectSchematicView != null)
                {
                    Addin.RegisterPropertyTranslatorForProjectSchematicView(projectSchematicView);
                }
            }
        }

        /// <summary>
        /// Clearing currentRef first makes the row and cell methods treat the table as empty, and
        /// any later entity events are ignored.
        /// </summary>
        private void UnhookViewModel(View view)
        {
            currentRef = null;
            var propView = (PropertyView)view.Workspace.GetView("Property", true);
            if (propView != null)
                propView.UnhookViewModel((ViewModel)this);
        }
    }
}
