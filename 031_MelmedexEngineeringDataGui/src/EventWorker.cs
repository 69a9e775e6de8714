/*
 * Relays application events to the engineering-data addin. IsMatch accepts GUI transactions, most
 * selection and data events, container sharing changes and workspace creation. Receive passes each
 * event, in a fixed order, to the command-side addin, every workspace's models and graphing
 * controller, the library manager and the GUI addin. Workspace creation is handled first, even
 * before the addin has initialized. The constructor also hooks the command's edit request, whose
 * handler builds and activates the engineering-data workpage and then shows or hides the
 * data-sources panel according to the requested operation.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.EngineeringData.Utilities;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using EngineeringDataAddin = Melmedex.EngineeringData.Commands.ActivateEDWorkspace;

namespace Melmedex.EngineeringData.Gui
{
    internal class EventWorker : IEventObserver, IEventFilter
    {
        internal EventWorker()
        {
            // The handler is static, so it works from the container and operation alone, without
            // any state from this instance.
            EngineeringDataAddin.EditEngineeringData += EditEngineeringDataEventHandler;
        }

        public void Receive(IEvent eventInfo)
        {
            // Creating a customer view when the workspace is created
            if (eventInfo.Name == "WorkspaceCreated")
            {
                // Any workspace-creation event that carries a Workspace gets the Resource Filter
                // customer view; the method returns here, so such events reach no other handler
                // below.
                Workspace workspace = eventInfo.GetData("Workspace") as Workspace;
                if (workspace != null)
                {
                    workspace.CreateCustomerView("EngineeringDataWorkpage", "Resource Filter");
                }
                return;
            }
            // if the addin is not activated, don't care
            if (!Melmedex.EngineeringData.Gui.Addin.HasInitialized)
            {
                return;
            }
            // The whole dispatch is timed under one label.
            using (Performance.Timer("EventWorker::Receive"))
            {
                // Command-side updates run first, before any workspace model sees the event; the
                // final UpdateDataResponseController call goes to the GUI Addin but is guarded by
                // the Commands.Addin.Instance check.
                if (Commands.Addin.Instance != null)
                {
                    Commands.Addin.Instance.ParameterUpdate(eventInfo);
                    Commands.Addin.Instance.FullSharingForContainerChangedEvent(eventInfo);
                    Commands.Addin.Instance.UpdateCurveFitData(eventInfo);
                    Commands.Addin.Instance.RefreshCurveFitObjectsForUnitChange(eventInfo);
                    Commands.Addin.Instance.UpdateIsotropicElasticity(eventInfo);
                    Addin.Instance.UpdateDataResponseController(eventInfo);
                }
                // Workspace-level dispatch happens only in interactive sessions with a UI manager;
                // without one, the library manager and the addins below still receive the event.
                if (UIManager.IsRunningInteractively && UIManager.Instance != null)
                {
                    // Check for changes in the model and update on workspaces
                    foreach (var workspace in UIManager.Instance.AllWorkspaces)
                    {
                        // Each per-workspace model is looked up through its Instance(workspace)
                        // accessor and skipped when the workspace has none, so a workspace
                        // without, say, a detail model still updates its other models.
                        if (Addin.GraphingController(workspace) != null)
                        {
                            Addin.GraphingController(workspace).HandleUnitsChange(eventInfo);
                            Addin.GraphingController(workspace).HandleActiveTabContextChanged(eventInfo);
                        }
                        if (DetailModel.Instance(workspace) != null)
                        {
                            DetailModel.Instance(workspace).InternalEvents(eventInfo);
                        }
                        if (ContainersTableModel.Instance(workspace) != null)
                        {
                            ContainersTableModel.Instance(workspace).InternalEvents(eventInfo);
                        }
                        if (LibraryToolboxModel.Instance(workspace) != null)
                        {
                            LibraryToolboxModel.Instance(workspace).InternalEvents(eventInfo);
                        }
                        if (Melmedex.EngineeringData.GUI.Models.OptionsTableModel.Instance(workspace) != null)
                        {
                            Melmedex.EngineeringData.GUI.Models.OptionsTableModel.Instance(workspace).InternalEvents(eventInfo);
                        }
                        if (Melmedex.EngineeringData.GUI.Models.FieldVariableTableModel.Instance(workspace) != null)
                        {
                            Melmedex.EngineeringData.GUI.Models.FieldVariableTableModel.Instance(workspace).InternalEvents(eventInfo);
                        }
                        if (EDTableModel.Instance(workspace) != null)
                        {
                            EDTableModel.Instance(workspace).InternalEvents(eventInfo);
                        }
                    }
                    // A second pass updates outline models after every workspace's other models
                    // have handled the event.
                    foreach (var workspace in UIManager.Instance.AllWorkspaces)
                    {
                        if (OutlineModel.Instance(workspace) != null)
                        {
                            OutlineModel.Instance(workspace).InternalEvents(eventInfo);
                        }
                    }
                    // At most one of the following three branches runs per event, chosen by topic
                    // or name; a selection goes only to the graphing controller of the selected
                    // view's workspace.
                    if ("SELECTION" == eventInfo.Topic)
                    {
                        // Only a UISelectionEvent with a view is passed on.
                        UISelectionEvent uiEvent = eventInfo as UISelectionEvent;
                        // Propagate the selection change to the Charts model through GraphingController.
                        // This is done unconditionally as it's benign for models other than the Charts model.
                        if (uiEvent != null && uiEvent.View != null)
                        {
                            Addin.GraphingController(uiEvent.View.Workspace).InternalEvents(eventInfo);
                        }
                    }
                    else if (TableModelEvent.VIEWFILTERCHANGE == eventInfo.Name)
                    {
                        // when a resource filter has changed, tell all workspaces about it
                        foreach (var workspace in UIManager.Instance.AllWorkspaces)
                        {
                            // Unlike the loop above, the controller is not null-checked here:
                            // Addin.GraphingController makes one for a workspace that has none.
                            Addin.GraphingController(workspace).InternalEvents(eventInfo);
                        }
                    }
                    else if ("Data" == eventInfo.Topic ||
                             ("GuiTransaction" == eventInfo.Topic && "End" == eventInfo.Name))
                    {
                        // when something else has changed...
                        foreach (var workspace in UIManager.Instance.AllWorkspaces)
                        {
                            // Data-topic events and the end of a GUI transaction both reach every
                            // workspace's graphing controller, so each controller hears of both.
                            Addin.GraphingController(workspace).InternalEvents(eventInfo);
                        }
                    }
                }
                // The library manager and the GUI addin get the event whether or not a UI is
                // running, and the command-side ContainerUpToDate call comes last of all.
                if (LibraryManager.Instance != null)
                {
                    LibraryManager.Instance.FileManagementEvents(eventInfo);
                }
                if (Addin.Instance != null)
                {
                    Addin.Instance.InternalEvents(eventInfo);
                }
                if (Commands.Addin.Instance != null)
                {
                    Commands.Addin.Instance.ContainerUpToDate(eventInfo);
                }
            }
        }

        /// <summary>
        /// Implements the filter side: it accepts by topic first, then by name, and rejects
        /// anything not listed.
        /// </summary>
        public bool IsMatch(IEvent eventInfo)
        {
            if ("GuiTransaction" == eventInfo.Topic)
            {
                // gui transactions aren't likely to change from external events, so always register
                return true;
            }
            if ("SELECTION" == eventInfo.Topic)
            {
                // we don't want to know about a view activation, because a Chart's data grid view is always active
                if ("Active View Changed" == eventInfo.Name)
                {
                    return false;
                }
                return true;
            }
            if ("Data" == eventInfo.Topic)
            {
                // we don't want to know about EntitiesDeleted events, because they are sent when closing a workspace
                if ("EntitiesDeleted" == eventInfo.Name
                        || "EntityModified" == eventInfo.Name
                        || "EntitiesCreated" == eventInfo.Name)
                {
                    // EntityModified and EntitiesCreated are dropped too, while every other Data
                    // event passes.
                    return false;
                }
                return true;
            }
            // These two names are accepted regardless of topic; WorkspaceCreated must pass for
            // Receive to create the Resource Filter view.
            if (eventInfo.Name == "FullSharingForContainerChanged")
            {
                return true;
            }
            if (eventInfo.Name == "WorkspaceCreated")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// We want to be able to open the DSDART ED workspace from EDProjectSchematic menu, and when User double clicks ED cell
        /// In this case the proper path in Project tree will be selected, and depending on operation parameter we either
        /// switch to material library at the LHS, or open a new Material tab
        /// </summary>
        /// <param name="container"></param>
        /// <param name="operation"></param>
        private static void EditEngineeringDataEventHandler(DataContainerReference container, string operation)
        {
            // Nothing happens outside an interactive session; there the request is handled by up
            // to two calls to UIManager.Instance.Invoke.
            if (UIManager.IsRunningInteractively && UIManager.Instance != null)
            {
                // This flag is written inside the first delegate and read after Invoke returns, so
                // the later branches see it only if that delegate has run by then.
                bool hideEngDataSources = false;
                UIManager.Instance.Invoke(
                               "ActivateEDWorkspace",
                               delegate()
                               {
                                   // The workpage, with its fixed set of view names, is created
                                   // once and reused on later requests.
                                   if (!Workspace.WorkpageExists("EngineeringDataWorkpage"))
                                   {
                                       Workspace.CreateWorkpage(
                                           "EngineeringDataWorkpage",
                                           new System.Collections.Generic.List<string> {
                                           "AllToolboxFunctionality", "Toolbox", "Data",
                                           "Property", "TabularDataView", "Charts",
                                           "SidebarHelp", "Resource Filter",
                                           });
                                   }

                                   Workspace.ActivateWorkpage("EngineeringDataWorkpage", container, "MaterialKey");

                                   View view = UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic", false);

                                   // The flag is raised before BeginEdit and is not reset here.
                                   EditEngineeringData.IsEditingEDThroughCommand = true;

                                   // One can argue that this is a little overengineered :)
                                   if (!string.IsNullOrEmpty(operation))
                                   {
                                       // An outline model is created for the container when the
                                       // workspace has none, so the selected transfer id below has
                                       // somewhere to go; this also happens for ImportMaterial and
                                       // for unknown operations.
                                       if (OutlineModel.Instance(view.Workspace) == null)
                                       {
                                           OutlineModel.SetInstance(view.Workspace, new OutlineModel(container));
                                       }
                                       // NewMaterial stores Guid.Empty's string as the selected
                                       // transfer id, while "EditMaterial:" passes on the rest of
                                       // the text, so "EditMaterial:42" selects id "42". Both mark
                                       // the sources panel to be hidden.
                                       if (operation == "NewMaterial")
                                       {
                                           OutlineModel.Instance(view.Workspace).SelectedMaterialTransferId = Guid.Empty.ToString();
                                           hideEngDataSources = true;
                                       }
                                       else if (operation.StartsWith("EditMaterial:"))
                                       {
                                           OutlineModel.Instance(view.Workspace).SelectedMaterialTransferId = operation.Substring("EditMaterial:".Length);
                                           hideEngDataSources = true;
                                       }
                                   }

                                   // BeginEdit runs for every request, including unknown
                                   // operations, before the operation is checked below.
                                   EditEngineeringData.BeginEdit(view, container);

                                   //window got black when the DSDART window was not maximized. Bring that window to the top level
                                   Melmedex.UI.Toolkit.GlobalAPI.BringWindowToTop(view.Workspace.FrameWindow.Window.WindowHandle);

                               });
                // An empty operation only opens the workpage and leaves the sources panel alone.
                if (string.IsNullOrEmpty(operation))
                {
                    return;
                }
                // ImportMaterial shows the sources panel in a second Invoke, and new and edit
                // requests hide it. Any other operation throws UnknownFormatException after the
                // workpage has already been activated.
                if (operation == "ImportMaterial")
                {
                    UIManager.Instance.Invoke("ActivateLibraryView",
                        delegate()
                        {
                            EngDataSourcesButton.ShowEngDataSources(UIManager.Instance.GetActiveWorkspace());
                        });
                }
                else if (hideEngDataSources)
                {
                    UIManager.Instance.Invoke("ActivateLibraryView",
                        delegate()
                        {
                            EngDataSourcesButton.HideEngDataSources(UIManager.Instance.GetActiveWorkspace());
                        });

                }
                else if (operation != "NewMaterial" &&
                         !operation.StartsWith("EditMaterial:"))
                {
                    throw new UnknownFormatException(string.Format("Unknown Operation : {0}", operation));
                }
            }
        }
    }
}
