/*
 * Keeps the Data view's table in step with container selection in the ProjectSchematic view. The
 * observer subscribes to container selection events when it is constructed. When an analysis
 * container is selected, it reuses or creates a per-workspace ExcelTreeModel and TreeTableAdapter
 * stored as workspace custom data, points them at the container, registers a property translator
 * for it and shows the adapter in the Data view with a "Schematic coordinate: name" label. Any
 * other selection unregisters the previous container's translator, unless some ProjectSchematic
 * view still selects that container, and unhooks the adapter from the Data view.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Workspaces;
using Melmedex.UI;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI.Views;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.MSExcel.Core;
using System.Windows.Forms;
using Melmedex.UI.Toolkit;
using Melmedex.Core;

namespace Melmedex.MSExcel.GUI
{
    internal sealed class SchematicSelectionObserver : Melmedex.Core.Events.IEventObserver
    {
        public SchematicSelectionObserver()
        {
            UIManager.Instance.EventManager.Subscribe(this, new UISelectionEventFilter<DataContainerReference>());
        }

        /// <summary>
        /// Ignores events that are not UISelectionEvents, events without a container selection
        /// change, and events from any view other than the workspace's ProjectSchematic view.
        /// </summary>
        public void Receive(IEvent eventInformation)
        {
            var currentTableEvent = eventInformation as UISelectionEvent;
            if (currentTableEvent == null)
            {
                return;
            }
            if (!currentTableEvent.HasSelectionChange<DataContainerReference>())
                return;
            var currentWorkspace = currentTableEvent.View.Workspace;
            var currentProjectSchematicView = currentWorkspace.GetView("ProjectSchematic") as ProjectSchematicView;
            if (currentTableEvent.View != currentProjectSchematicView)
                return;
            ExcelTreeModel treeModel = GetTreeModel(currentWorkspace);
            UISelection<DataContainerReference> selection = currentTableEvent.GetSelection<DataContainerReference>();
            // An empty selection, or a first item that is not an analysis container, sends the
            // handler down the teardown path.
            if (selection == null || selection.Count == 0 || CurrentContext.AsQueryContext.Project.GetContainerType(selection[0]) != "Melmedex.MSExcel.Core.Addin:Analysis")
            {
                // The translator stays registered while any ProjectSchematic view still has the
                // old container selected.
                if (treeModel != null && treeModel.Container != null && !NeedTranslator(treeModel.Container))
                {
                    DataReferenceTableModel.UnregisterPropertyTranslator(treeModel.Container);
                }
                var dataView = currentWorkspace.GetView("Data", true) as DataView;
                if (dataView != null)
                {
                    dataView.UnhookViewModel(GetTreeAdapter(currentWorkspace));
                }
                return;
            }

            DataContainerReference selectedCell = selection.Items[0];
            // The first analysis selection in a workspace creates the model and a new translator.
            // A later selection reuses both, because the model is found in the workspace custom
            // data.
            if (treeModel == null)
            {
                treeModel = new ExcelTreeModel();
                SetTreeModel(currentWorkspace, treeModel);
                _dataRefPropertyHandler = new DataReferencePropertyTranslator();
            }
            // When the selection moves to a different container, the old container's translator is
            // removed unless another schematic view still selects it.
            if (treeModel.Container != null && treeModel.Container != selectedCell && !NeedTranslator(treeModel.Container))
            {
                DataReferenceTableModel.UnregisterPropertyTranslator(treeModel.Container);
            }
            treeModel.Container = selectedCell;

            DataReferenceTableModel.RegisterPropertyTranslator(selectedCell, _dataRefPropertyHandler);
            var treeAdapter = GetTreeAdapter(currentWorkspace);
            if (treeAdapter == null)
            {
                treeAdapter = new Melmedex.UI.Views.TreeTableAdapter();
                SetTreeAdapter(currentWorkspace, treeAdapter);
            }
            treeAdapter.TreeModel = treeModel;
            treeAdapter.TreeContext = selectedCell;

            var currentView = currentWorkspace.GetView("Data", true) as DataView;
            if (currentView != null)
            {
                currentView.TableModel = treeAdapter;
                // The coordinate is empty when the container has no entry in the view's coordinate
                // map.
                string coordinate = GetCoordinateForContainer(currentProjectSchematicView, selectedCell);
                var masterComponentReference = Melmedex.ProjectSchematic.Queries.GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, selectedCell);
                string label;
                // The lock is taken on the master component's container, which can differ from the
                // selected one.
                using (CurrentContext.AsQueryContext.ContainerReadLock(masterComponentReference.Container))
                    label = (string)CurrentContext.AsQueryContext.Project.GetProperty(masterComponentReference, "DisplayText");
                treeAdapter.Label = Melmedex.Core.Locale.Message.Format("Schematic {0}: {1}", coordinate, label);
                currentView.TabText = null;
            }
        }

        /// <summary>
        /// Returns the alphabetic label of the first coordinate only, because the loop returns on
        /// its first pass. A missing key or an empty coordinate list gives an empty string.
        /// </summary>
        private static string GetCoordinateForContainer(Melmedex.UI.Views.View view, DataContainerReference dcRef)
        {
            List<Melmedex.UI.Coordinate> coordinates;
            if (view.CoordinateMap.TryGetValue(dcRef, out coordinates))
            {
                foreach (var coord in coordinates)
                    return IDManager.GetAlphabeticLabelFromCoordinate(coord);
            }
            return string.Empty;
        }


        /// <summary>
        /// Keeps the adapter apart from other custom data; the tree model is stored and read with a
        /// null key instead.
        /// </summary>
        private const string MSExcelTreeTableAdapterKey = "Melmedex.MSExcel.TreeTableAdapter";
        private DataReferencePropertyTranslator _dataRefPropertyHandler;

        /// <summary>
        /// Scans every ProjectSchematic view, not just the current workspace's view, for a
        /// selection that still contains the container.
        /// </summary>
        private static bool NeedTranslator(DataContainerReference container)
        {
            foreach (var view in ViewHelper.GetAllViews("ProjectSchematic"))
            {
                foreach(var tempContainer in view.GetSelection<DataContainerReference>().Items)
                {
                    if(tempContainer == container)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null workspace falls back to the current workspace's custom data. SetTreeModel follows
        /// the same rule, so lookups and stores always reach the same workspace.
        /// </summary>
        private static ExcelTreeModel GetTreeModel(Workspace workspace)
        {
            return ((workspace == null) ? Workspace.GetCurrentCustomData<ExcelTreeModel>(null) : workspace.GetCustomData<ExcelTreeModel>(null));
        }
        private static void SetTreeModel(Workspace workspace, ExcelTreeModel treeModel)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace<ExcelTreeModel>(treeModel);
            }
            else
            {
                workspace.AttachCustomData<ExcelTreeModel>(treeModel);
            }
        }

        private static TreeTableAdapter GetTreeAdapter(Workspace workspace)
        {
            return ((workspace == null) ? Workspace.GetCurrentCustomData<TreeTableAdapter>(MSExcelTreeTableAdapterKey) : workspace.GetCustomData<TreeTableAdapter>(MSExcelTreeTableAdapterKey));
        }
        private static void SetTreeAdapter(Workspace workspace, TreeTableAdapter treeAdapter)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(MSExcelTreeTableAdapterKey, treeAdapter);
            }
            else
            {
                workspace.AttachCustomData(MSExcelTreeTableAdapterKey, treeAdapter);
            }
        }

        /// <summary>
        /// Unsubscribes only when the event manager exists and reports that this observer is
        /// subscribed.
        /// </summary>
        public void Disconnect()
        {
            var eventManager = UIManager.Instance.EventManager;
            if (eventManager != null && eventManager.IsObserverSubscribed(this))
            {
                eventManager.Unsubscribe(this);
            }
        }
    }
}
