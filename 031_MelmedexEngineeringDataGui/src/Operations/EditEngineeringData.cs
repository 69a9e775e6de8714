/*
 * Opens the engineering data editor for one container selected in the project schematic, and tears
 * that editing state down again. Invoke finds the schematic view and its single selected
 * container, creates the editing workpage and its views on first use, activates it, and then calls
 * BeginEdit. BeginEdit goes on only when the container's type equals the engineering data back end
 * id. It then fills the per-workspace ContainersTableModel with schematic labels and system names,
 * creates or re-checks each per-workspace model, binds models to the Data, Property and
 * TabularDataView views, and finally sets the workspace's editing flag. EndEdit undoes those
 * bindings only while that flag is set, restores the sources view from the tab's persisted data
 * and clears the flag. The two static flags are shared by every workspace in the process.
 */
namespace Melmedex.EngineeringData.Gui.Operations
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.Gui.Models;
    using Melmedex.EngineeringData.Utilities.Locking;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Data;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Views;
    using Melmedex.UI.Workspaces;
    using System;
    using System.Collections.Generic;

    [ContextMenuEntry(Priority = 1, IsDefault = true)]
    [GuiOperation("Edit...", ImageName = "EngData16x16")]
    [ApplicableView("ProjectSchematic")]
    [Visibility(AttributeOptions.Hide | AttributeOptions.ShowChecked | AttributeOptions.ShowSingleSelected)]
    [ToggleVisibilityContainerType("Melmedex.EngineeringData.Commands.Addin:Engineering Data")]
    public class EditEngineeringData : GuiOperation
    {
        #region fields
        /// <summary>
        /// One-shot flag read by BeginEdit: when the container is on the schematic, a true value
        /// forces IsViewingSlaveEDCell to false, and BeginEdit then resets this flag. It stays set
        /// when the container has no schematic coordinates.
        /// </summary>
        private static bool _isEditingEDThroughCommand = false;
        /// <summary>
        /// Set by BeginEdit only for containers placed on the schematic: false for a command-driven
        /// edit, otherwise true unless the container is selected on its master component.
        /// </summary>
        private static bool _isViewingSlaveEDCell = false;
        #endregion

        #region invoke
        /// <summary>
        /// Returns without doing anything when there is no schematic view or no single selected
        /// DataContainerReference.
        /// </summary>
        public override void Invoke(GuiOperationContext context)
        {
            var view = context.View.Workspace.GetView("ProjectSchematic", true);

            if (view == null)
                return;

            // Get single selected container
            var container = view.GetSingleUISelection<DataContainerReference>();
            if (container == null)
                return;

            // Check if ED workpage exists then activate it
            if (!Workspace.WorkpageExists("EngineeringDataWorkpage"))
            {
                // Only used when the workpage doesn't exist yet, so a change to this list takes
                // effect only for workspaces that have not created it.
                List<string> views = new List<string>();

                views.Add("AllToolboxFunctionality");
                views.Add("Toolbox");
                views.Add("Data");
                views.Add("Property");
                views.Add("TabularDataView");
                views.Add("Charts");
                views.Add("SidebarHelp");
                views.Add("Resource Filter");

        Workspace.CreateWorkpage("EngineeringDataWorkpage", views);
            }
            
            // BeginEdit's result is ignored, so a container of another type still activates the
            // workpage but gets no models bound to it.
            Workspace.ActivateWorkpage("EngineeringDataWorkpage", container, "MaterialKey");
            
            BeginEdit(view, container);
        }

        /// <summary>
        /// Starts from the base result and only narrows it. Outside the schematic the item is
        /// hidden. Any selection count other than one hides it. A single selected sharing slave
        /// stays visible but disabled, so it shows greyed out. Otherwise the base values stand.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            base.GuiItemCallBack(context);

            if (!context.Visible)
                return;
            // Disable the menu item if 1. the view is not the project schematic, 2. selected DCR is shared slave 
            else if (context.View.Name != "ProjectSchematic")
                context.Visible = context.Enabled = false;
            else
            {
                var selection = context.View.GetSelection<IComponentSelection>();
                if (selection.Count != 1)
                {
                    context.Visible = context.Enabled = false;
                    return;
                }
                if (selection[0].IsSharingSlave())
                {
                    context.Visible = true;
                    context.Enabled = false;
                }
            }
        }
        #endregion

        #region static methods
        /// <summary>
        /// A null workspace reads the flag from the current workspace. The key matches
        /// SetIsEditingED; BeginEdit sets the flag true at the end of its setup and EndEdit sets it
        /// false.
        /// </summary>
        internal static bool IsEditingED(Workspace workspace)
        {
            if (workspace == null)
                return Workspace.GetCurrentCustomData<bool>("Melmedex.EngineeringData.IsEditing");
            return workspace.GetCustomData<bool>("Melmedex.EngineeringData.IsEditing");
        }

        /// <summary>
        /// The workspace must be non-null, because it is dereferenced directly.
        /// </summary>
        internal static void SetIsEditingED(Workspace workspace, bool editing)
        {
            workspace.AttachCustomData("Melmedex.EngineeringData.IsEditing", editing);
        }

        internal static bool IsEditingEDThroughCommand { get { return _isEditingEDThroughCommand; } set { _isEditingEDThroughCommand = value; } }

        internal static bool IsViewingSlaveEDCell { get { return _isViewingSlaveEDCell; } set { _isViewingSlaveEDCell = value; } }

        /// <summary>
        /// Returns false, with no side effects, when the container's type is not the engineering
        /// data back end. Otherwise it returns true after full setup. The view must be non-null
        /// because view.Workspace is used throughout.
        /// </summary>
        internal static bool BeginEdit(View view, DataContainerReference container)
        {
            bool editing = false;

            string dataResponder = CurrentContext.AsQueryContext.Project.GetContainerType(container);

            if (dataResponder != Addin.EngineeringDataBackEndId)
            {
                return editing;
            }

            // When the sources view is not flagged as loaded, it is hidden before the models are
            // set up, which keeps the loaded flag false.
            if (!EngDataSourcesButton.isEngDataSourcesLoaded())
                EngDataSourcesButton.HideEngDataSources(view.Workspace);

            // The read lock is held only while the container filters are set, and it is released
            // when the using block ends.
            using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, container))
            {
                // Set the filter of container according the library
                Addin.SetContainerFilters(CurrentContext.AsCommandContext, container);
            }

            // Set container in table model
            if (ContainersTableModel.Instance(view.Workspace) == null)
            {
                // Created once per workspace and reused, so later edits in the same workspace only
                // switch its Container.
                ContainersTableModel.SetInstance(view.Workspace, new ContainersTableModel());
            }
            ContainersTableModel containersTableModel = ContainersTableModel.Instance(view.Workspace);
            containersTableModel.Container = container;

            View projectSchematicView = view.Name == "ProjectSchematic" ? view : view.Workspace.GetView("ProjectSchematic", true);
            // Labels and the slave check apply only when the container has cells on the schematic.
            if (projectSchematicView != null && projectSchematicView.CoordinateMap.ContainsKey(container))
            {
                if (IsEditingEDThroughCommand)
                    IsViewingSlaveEDCell = false;
                else
                {
                    // The per-workspace "Set" marker makes the selection check run once per
                    // workspace. Later non-command edits keep the earlier IsViewingSlaveEDCell
                    // value.
                    if (!Workspace.GetCurrentCustomData<bool>("Melmedex.EngineeringData.IsViewingSlaveEDCellSet"))
                    {
                        var mcomp = GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, container);

                        var selection = projectSchematicView.GetSelection<IComponentSelection>();
                        bool containerIsSelected = false;
                        // Looks for a selected item that is this container on its master
                        // component. If the user selected the cell on the master's system,
                        // containerIsSelected becomes true and IsViewingSlaveEDCell false. If the
                        // cell was selected on another system, it stays true.
                        foreach (var obj in selection)
                        {
                            IComponentSelection componentSelection = obj as IComponentSelection;

                            if (componentSelection != null && componentSelection.Container == container && componentSelection.Entity == mcomp)
                            {
                                containerIsSelected = true;
                                break;
                            }
                        }

                        IsViewingSlaveEDCell = !containerIsSelected;

                        Workspace.AttachCustomDataToCurrentWorkspace("Melmedex.EngineeringData.IsViewingSlaveEDCellSet", true);
                    }
                }

                IsEditingEDThroughCommand = false;

                // Each coordinate adds one cell label and one column label. For example, cells in
                // columns 0 and 2 give two comma-separated entries in each string, in
                // CoordinateMap order.
                List<Coordinate> coordinates = projectSchematicView.CoordinateMap[container];
                if (coordinates != null)
                {
                    List<string> listForCoordinate = new List<string>();
                    List<string> listForSystemIndex = new List<string>();
                    foreach (Coordinate coordinate in coordinates)
                    {
                        listForCoordinate.Add(IDManager.GetAlphabeticLabelFromCoordinate(coordinate));
                        listForSystemIndex.Add(IDManager.GetAlphabeticLabelFromIndex(coordinate.Column));
                    }
                    containersTableModel.CoordinateInProjectSchematic = String.Join(", ", listForCoordinate.ToArray());
                    containersTableModel.SystemIndexInProjectSchematic = String.Join(", ", listForSystemIndex.ToArray());
                }
            }

            // Each component returned for the container contributes its system's header text. The
            // texts are joined with ", " into SystemNamesInProjectSchematic; nothing is set when
            // the query returns null.
            var masters = GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsCommandContext, container, true);
            if (masters != null)
            {
                var namesList = new List<string>();
                foreach (var comp in masters)
                {
                    var systemRef = GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsCommandContext, comp);

                    SystemEntity systemEntity = CurrentContext.AsQueryContext.Project.Bind<SystemEntity>(systemRef);

                    // The queries above run outside the lock; only the HeaderText read is locked.
                    using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, container)) // each time to make sure no race condition due to multiple EDT instances
                    {
                        namesList.Add(systemEntity.HeaderText);
                    }
                }
                ContainersTableModel.Instance(view.Workspace).SystemNamesInProjectSchematic = String.Join(", ", namesList.ToArray());
            }

            // Initialize OutlineModel
            if (OutlineModel.Instance(view.Workspace) == null)
            {
                // Built with this container only on the first edit in the workspace. Later edits
                // leave its container as it is here, although HideEngDataSources can reassign it.
                OutlineModel.SetInstance(view.Workspace, new OutlineModel(container));
            }

            // Initialize DetailModel
            if (DetailModel.Instance(view.Workspace) == null)
            {
                DetailModel.SetInstance(view.Workspace, new DetailModel());
            }

            // Initialize EDTableModel
            if (EDTableModel.Instance(view.Workspace) == null)
            {
                // Existing tabular models are kept and re-checked with EDTabularDataSanityCheck
                // rather than recreated. The options and field variable models below are only
                // created, never re-checked.
                EDTableModel.SetInstance(view.Workspace, new EDTableModel());
            }
            else
            {
                EDTableModel.Instance(view.Workspace).EDTabularDataSanityCheck();
            }

            // Initialize LowerMatrixTableModel
            if (LowerMatrixTableModel.Instance(view.Workspace) == null)
            {
                LowerMatrixTableModel.CreateInstance(view.Workspace);
            }
            else
            {
                LowerMatrixTableModel.Instance(view.Workspace).EDTabularDataSanityCheck();
            }

            // Initialize CurveFittingTableModel
            if (CurveFittingTableModel.Instance(view.Workspace) == null)
            {
                CurveFittingTableModel.CreateInstance(view.Workspace);
            }
            else
            {
                CurveFittingTableModel.Instance(view.Workspace).EDTabularDataSanityCheck();
            }

            // Initialize OptionsTableModel
            if (GUI.Models.OptionsTableModel.Instance(view.Workspace) == null)
            {
                GUI.Models.OptionsTableModel.SetInstance(view.Workspace, new GUI.Models.OptionsTableModel());
            }

            //Initialize FieldVariableTableModel
            if (GUI.Models.FieldVariableTableModel.Instance(view.Workspace) == null)
            {
                GUI.Models.FieldVariableTableModel.SetInstance(view.Workspace, new GUI.Models.FieldVariableTableModel());
            }

            // Initialize CoefficientTableModel
            if (GUI.Models.CoefficientTableModel.Instance(view.Workspace) == null)
            {
                GUI.Models.CoefficientTableModel.CreateInstance(view.Workspace);
            }
            else
            {
                GUI.Models.CoefficientTableModel.Instance(view.Workspace).EDTabularDataSanityCheck();
            }

            //Set up OutlineModel
            DataView outlineView = view.Workspace.GetView("Data") as DataView;
            // The same pattern is used for each view: if the view already shows this model, it is
            // sent UPDATE to refresh; otherwise the model is assigned to the view.
            if (outlineView != null)
            {
                OutlineModel outlineModel = OutlineModel.Instance(view.Workspace);
                outlineModel.View = outlineView;

                outlineView.ProcessGroups = true;

                if (object.ReferenceEquals(outlineView.TableModel, outlineModel))
                {
                    outlineModel.NotifyObservers(ViewModelEvent.UPDATE);
                }
                else
                {
                    outlineView.TableModel = outlineModel;
                }
            }

            //Set up DetailModel
            TableView detailView = view.Workspace.GetView("Property") as TableView;
            if (detailView != null)
            {
                DetailModel.Instance(detailView.Workspace).View = detailView as PropertyView;

                if (object.ReferenceEquals(detailView.TableModel, DetailModel.Instance(detailView.Workspace)))
                {
                    DetailModel.Instance(detailView.Workspace).NotifyObservers(ViewModelEvent.UPDATE);
                }
                else
                {
                    detailView.TableModel = DetailModel.Instance(detailView.Workspace);
                }
            }

            //Set up EDTableModel
            TableView edTableView = view.Workspace.GetView("TabularDataView") as TableView;
            // If the view is showing the field variable model, it is refreshed and left in place.
            // Any other model, such as the lower matrix or coefficient model, is replaced by
            // EDTableModel.
            if (edTableView != null)
            {
                if (object.ReferenceEquals(edTableView.TableModel, EDTableModel.Instance(edTableView.Workspace)))
                {
                    EDTableModel.Instance(edTableView.Workspace).NotifyObservers(ViewModelEvent.UPDATE);
                }
                else if (object.ReferenceEquals(edTableView.TableModel, GUI.Models.FieldVariableTableModel.Instance(edTableView.Workspace)))
                {
                    GUI.Models.FieldVariableTableModel.Instance(edTableView.Workspace).NotifyObservers(ViewModelEvent.UPDATE);
                }
                else
                {
                    edTableView.TableModel = EDTableModel.Instance(edTableView.Workspace);
                }
            }

            // Assumes a LibraryToolboxModel already exists for the workspace.
            LibraryToolboxModel.Instance(view.Workspace).Refresh();

            Workspace.DeactivateView("GraphScene");

            // Set last, so the flag is true only after setup is complete. EngDataSourcesButton and
            // FilterButton read it to decide whether to show themselves.
            SetIsEditingED(view.Workspace, true);

            return true;
        }

        /// <summary>
        /// Does nothing unless the view, its workspace and the ContainersTableModel exist and the
        /// editing flag is set. Because the flag is cleared at the end, a second call is a no-op.
        /// </summary>
        internal static void EndEdit(View view)
        {
            // Unhook EDTableModel
            if (view != null && view.Workspace != null && IsEditingED(view.Workspace) && ContainersTableModel.Instance(view.Workspace) != null)
            {
                TableView edTableView = view.Workspace.GetView("TabularDataView") as TableView;
                if (edTableView != null)
                {
                    // All six tabular models are unhooked whichever one the view shows; each
                    // instance must already exist.
                    edTableView.UnhookViewModel(EDTableModel.Instance(edTableView.Workspace));
                    edTableView.UnhookViewModel(LowerMatrixTableModel.Instance(edTableView.Workspace));
                    edTableView.UnhookViewModel(CurveFittingTableModel.Instance(edTableView.Workspace));
                    edTableView.UnhookViewModel(GUI.Models.CoefficientTableModel.Instance(edTableView.Workspace));
                    edTableView.UnhookViewModel(GUI.Models.OptionsTableModel.Instance(edTableView.Workspace));
                    edTableView.UnhookViewModel(GUI.Models.FieldVariableTableModel.Instance(edTableView.Workspace));
                }

                // Unhook DetailModel
                TableView detailView = view.Workspace.GetView("Property") as TableView;
                if (detailView != null)
                {
                    detailView.UnhookViewModel(DetailModel.Instance(detailView.Workspace));
                    DetailModel.Instance(detailView.Workspace).View = null;
                }
                
                // Unhook OutlineModel
                DataView outlineView = view.Workspace.GetView("Data") as DataView;
                if (outlineView != null)
                {
                    outlineView.UnhookViewModel(OutlineModel.Instance(outlineView.Workspace));
                    OutlineModel.Instance(outlineView.Workspace).View = null;
                }

                // The sources view state comes from the current tab's persisted "Resource Filter"
                // data. A "ViewSource" of "True" shows the view; "False" or a missing key hides
                // it. bool.Parse throws on any other text. With no tab, the view is hidden.
                TabContext tabContext = view.Workspace.CurrentTab;
                if (tabContext != null)
                {
                    Dictionary<string, object> stateInfo = tabContext.GetPersistedViewData("Resource Filter");
                    bool isShowShortcutsViewForLayout = false;
                    if (stateInfo != null && stateInfo.ContainsKey("ViewSource"))
                    {
                        isShowShortcutsViewForLayout = bool.Parse(stateInfo["ViewSource"].ToString());
                    }

                    if (isShowShortcutsViewForLayout)
                        EngDataSourcesButton.ShowEngDataSources(view.Workspace);
                    else
                        EngDataSourcesButton.HideEngDataSources(view.Workspace);
                }
                else
                {
                    EngDataSourcesButton.HideEngDataSources(view.Workspace);
                }

                LibraryToolboxModel.Instance(view.Workspace).Refresh();

                // Cleared last, after all unhooking, which mirrors BeginEdit setting it last.
                SetIsEditingED(view.Workspace, false);
            }
        }
        #endregion
    }
}
