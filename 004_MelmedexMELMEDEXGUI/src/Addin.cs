/*
 * Hooks the setup workpage's Data and Property views to data models and keeps each setup cell's
 * window title current. Framework events (entity modified, design point switched, view coordinate
 * map changed) and UI events routed through Receive decide when to hook or unhook. StartEditing
 * attaches a tree model and a table model to the workspace as custom data and wires them to the
 * views. EndEditing stops their event listening and unhooks them from the views, but leaves them
 * attached. A property translator, also stored per workspace, is registered with the shared table
 * model while one setup cell is selected on the Schematic layout and is unregistered otherwise.
 * UpdateTitle builds titles from the cell ID in the project schematic and the setting's display
 * text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Solving;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.MELMEDEX.Core;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;

namespace Melmedex.MELMEDEX.GUI
{
    /// <summary>
    /// Defines this add-in.
    /// </summary>
    public class Addin : AddinBase, IDefineGui, IEventObserver
    {
        #region Constant Variables
        /// <summary>
        /// Layout name of the setup workpage. Edit creates and activates a workpage under this
        /// name, and the layout, tab and reset handlers compare against it.
        /// </summary>
        internal const string MELMEDEXSetupWorkpage = "MELMEDEXSetupWorkpage";
        /// <summary>
        /// Container type string of setup cells. Every type check in this class compares a
        /// container's type against it, and Load registers the applicability evaluator under it as
        /// the key.
        /// </summary>
        private const string SubLayout = "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup";
        private const string DefaultSubLayout = "Default";
        #endregion

        #region Addin Base
        /// <summary>
        /// Loads the add-in.
        /// </summary>
        /// <param name="context">Necessary information for loading the add-in.
        ///   This is not used for external add-ins, since contexts are not supported.</param>
        public override void Load(AddinLoadContext context)
        {
            try
            {
                TranslationFile.LoadTranslation("Addins/MELMEDEX");
                // Both framework handlers attached here are detached in Unload with the same
                // method groups, so each Load must be matched by one Unload.
                FrameworkEvents.Instance.EntityModified += Instance_EntityModified;
                //register itself for current design point changed
                FrameworkEvents.Instance.DesignPointChanged += FrameworkEvents_DP_Switched;
                // Registers SetupApplicabilityFilterEvaluator as the IApplicabilityEvaluator
                // implementation for the setup container type key.
                Factory<IApplicabilityEvaluator>.RegisterType(typeof(SetupApplicabilityFilterEvaluator), SubLayout);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unloads the add-in.
        /// </summary>
        /// <param name="context">Necessary information for unloading the add-in.
        ///   This is not used for external add-ins, since contexts are not supported.</param>
        public override void Unload(AddinUnloadContext context)
        {
            FrameworkEvents.Instance.EntityModified -= Instance_EntityModified;
            FrameworkEvents.Instance.DesignPointChanged -= FrameworkEvents_DP_Switched;
        }
        #endregion

        #region IDefineGui Members
        void IDefineGui.Load(GuiDefineContext context)
        {
            // Registers the executing assembly's GUI items with the define context before the
            // images and event hooks are set up.
            context.RegisterAllFromExecutingAssembly();

            // Images are taken from three directory levels above the folder holding this assembly.
            // For example, an assembly in root/a/b/c resolves to root/Images.
            string imageDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) +
                                    "/../../../Images";
            context.RegisterImageDirectory(imageDirectory);

            // Subscribing this instance makes the UI event manager deliver events to Receive.
            UIManager.Instance.EventManager.Subscribe(this);
            // Coordinate map changes trigger a title refresh for every setup container.
            FrameworkEvents.Instance.UIEvents.ViewCoordinateMapChanged += UIEvents_ViewCoordinateMapChanged;
        }
        #endregion

        #region IEventObserver Members
        /// <summary>
        /// Receives an <see cref="IEvent"/>.
        /// </summary>
        /// <param name="eventInformation">Information regarding the <see cref="IEvent"/>.</param>
        public void Receive(IEvent eventInformation)
        {
            // Each handler checks the event's name, topic or runtime type and returns when it does
            // not match, so every event can safely be passed to all five.
            HandleSelectionEvent(eventInformation);
            HandleActiveLayoutChangedEvent(eventInformation);
            HandleActiveTabContextChangedEvent(eventInformation);
            HandleWorkspaceAboutToCloseEvent(eventInformation);
            HandleResetWorkspace(eventInformation);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Registers the property translator when ___Solve_ tab is activated in _ProjectSchematicView_.
        /// </summary>
        internal static void RegisterPropertyTranslatorForProjectSchematicView(View projectSchematicView)
        {
            // check whether the project schematic view contains only one melmedex setup cell
            DataContainerReference container = projectSchematicView.GetSingleUISelection<DataContainerReference>();
            if (container == null)
            {
                return;
            }
            // check whether the cell are MELMEDEX setup cell
            if (projectSchematicView.Project.GetContainerType(container) != SubLayout)
            {
                return;
            }
            
            // set up the PropertyView's TableModel - DataReferenceTableModel
            Workspace currentWorkspace = projectSchematicView.Workspace;
            // The translator is created once per workspace and stored as custom data. Later calls
            // reuse it, and the unregister method uses its presence to tell whether registration
            // ever happened there.
            PropertyTranslator propertyTranslator = GetPropertyTranslator(currentWorkspace);
            if (propertyTranslator == null)
            {
                propertyTranslator = new PropertyTranslator();
                SetPropertyTranslator(currentWorkspace, propertyTranslator);
            }
            // The Property view is switched to the workspace's DataReferenceTableModel instance,
            // and only then is the translator registered for this one container.
            PropertyView propertyView = (PropertyView)projectSchematicView.Workspace.GetView("Property", true);
            DataReferenceTableModel tableModel = DataReferenceTableModel.GetInstance(currentWorkspace);
            propertyView.TableModel = tableModel;
            DataReferenceTableModel.RegisterPropertyTranslator(container, propertyTranslator);
        }

        /// <summary>
        /// Unregisters the property translator when _Solve_ tab is deactivated in _ProjectSchematicView_.
        /// </summary>
        internal static void UnregisterPropertyTranslatorForProjectSchematicView(View projectSchematicView)
        {
            // check whether the project schematic view contains only one melmedex setup cell
            DataContainerReference container = projectSchematicView.GetSingleUISelection<DataContainerReference>();
            // Unlike registration, a container that is no longer alive is also ignored here.
            if (container == null || !container.IsAlive)
            {
                return;
            }
            // check whether the cell are melmedex setup cell
            if (projectSchematicView.Project.GetContainerType(container) != SubLayout)
            {
                return;
            }

            // retrieve the PropertyTranslator saved in Workspace
            Workspace currentWorkspace = projectSchematicView.Workspace;
            PropertyTranslator propertyTranslator = GetPropertyTranslator(currentWorkspace);
            // No translator in this workspace means registration never happened, so there is
            // nothing to unregister.
            if (propertyTranslator == null)
            {
                return;
            }

            // unregister the property tranlator
            DataReferenceTableModel.UnregisterPropertyTranslator(container);
        }

        /// <summary>
        /// Start to hook the data model to views.
        /// </summary>
        internal static void StartEditing(View view)
        {
            // A null view or workspace makes this a no-op. The design point handler passes
            // ws.ActiveView without checking it.
            if (view == null)
            {
                return;
            }

            Workspace workspace = view.Workspace;
            if (workspace == null)
            {
                return;
            }

            // Both models are looked up in the workspace's custom data and created and attached on
            // first use, so repeated calls for one workspace reuse the same pair.
            DataTreeModel treeModel = GetTreeModelForOutlineView(workspace);
            TableModel tableModel = GetTableModelForPropertiesView(workspace);
            DataContainerReference melmedexContainerRef = GUIFilters.GetMELMEDEXDataContainer(view);

            if (treeModel == null)
            {
                treeModel = new DataTreeModel();
                SetTreeModelForOutlineView(workspace, treeModel);
            }

            if (tableModel == null)
            {
                tableModel = new TableModel();
                SetTableModelForPropertiesView(workspace, tableModel);
            }

            // The tree model is repointed on every call at the setup container found from the
            // view, even when the model already existed.
            treeModel.Container = melmedexContainerRef;
            // The cell ID and caption form the Data view label below. For example, ID "B" with
            // caption "System 1" gives "Schematic B : System 1", and a null caption gives
            // "Schematic B : ".
            string cellId = GetCellIdFromProjectSchematic(view, treeModel.Container);

            IQueryContext ctxt = CurrentContext.AsQueryContext;
            string schematicCaption = GetSystemCaption(ctxt, treeModel.Container,
                                                       SubLayout);

            DataView dataViewer = view.Workspace.GetView("Data", true) as DataView;
            if (dataViewer != null)
            {
                // A Data view without a model gets a fresh adapter wrapping the tree model. No
                // label is set in this branch.
                if (dataViewer.Model == null)
                {
                    TreeTableAdapter treeTableAdapter = new TreeTableAdapter
                        {
                            TreeModel = treeModel,
                            TreeContext = melmedexContainerRef
                        };
                    treeModel.TreeTableAdapter = treeTableAdapter;
                    dataViewer.Model = treeTableAdapter;
                }

                if (dataViewer.Model != null)
                {
                    TreeTableAdapter adapter = dataViewer.Model as TreeTableAdapter;
                    // This replaces and relabels the adapter only when the view already held an
                    // adapter built for another tree model. An adapter created just above wraps
                    // treeModel, and a model that is not a TreeTableAdapter is left as it is.
                    if (adapter != null && !ReferenceEquals(adapter.TreeModel, treeModel))
                    {
                        TreeTableAdapter treeTableAdapter = new TreeTableAdapter
                            {
                                TreeModel = treeModel
                            };
                        treeTableAdapter.TreeContext = melmedexContainerRef;
                        treeModel.TreeTableAdapter = treeTableAdapter;
                        dataViewer.Model = treeTableAdapter;
                        dataViewer.Model.Label = string.Format(CultureInfo.CurrentCulture,
                                                               "Schematic {0} : {1}",
                                                               cellId, schematicCaption);
                    }
                }

                // The tree model is updated whether or not the adapter changed.
                treeModel.TriggerUpdate();
            }

            TableView propertyView = view.Workspace.GetView("Property", true) as TableView;
            // The View is assigned before the null check, so the table model's View becomes null
            // when the Property view is not a TableView.
            tableModel.View = propertyView;
            if (propertyView != null)
            {
                // Replacing the table model also turns on ProcessGroups. A view already bound to
                // this model keeps its current setting.
                if (!ReferenceEquals(propertyView.TableModel, tableModel))
                {
                    propertyView.TableModel = tableModel;
                    propertyView.ProcessGroups = true;
                }
                tableModel.TriggerUpdate();
            }

            // Listening starts only after both views have been wired to their models.
            StartEventListening(workspace);
        }

        /// <summary>
        /// Updates the title bar of _MELMEDEXSetup_ workspace.
        /// </summary>
        /// <param name="context">Context to execute framework query.</param>
        /// <param name="dcr">Data container reference of an _MELMEDEX_ setup cell.</param>
        /// <param name="view">Active project schematic view.</param>
        internal static void UpdateTitle(IProtectedContext context, DataContainerReference dcr, View view)
        {
            // Outside interactive runs no view is consulted, so the title starts with ": ". For
            // example, a setting shown as "Solid" gives a title beginning ": Solid - ".
            string projectSchematicTitle = string.Empty;
            if (UIManager.IsRunningInteractively)
            {
                if (view == null)
                {
                    // When no view is given, the active workspace's project schematic view
                    // supplies the cell ID.
                    view = UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic", true);
                }
                projectSchematicTitle = UIHelpers.GetIdForContainer(view, dcr);
            }

            // The MapdlSetup data reference in the setup container is the one whose title the Core
            // add-in's UpdateTitle sets.
            DataReference emArchiveRef = Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", dcr);
            DataReference settingRef = Melmedex.MELMEDEX.Core.Addin.GetSystemReferenceFromMelmedexContainerReference(dcr);
            // Without a system reference the title is left unchanged.
            if (settingRef == null)
            {
                return;
            }

            string settingName = DataModelHelper.GetProperty<string>(context, settingRef, "DisplayText");
            // Square brackets in the setting name are escaped with backslashes, the same way the
            // appended suffix writes its own literal brackets. For example, "Run [2]" becomes "Run
            // \[2\]".
            settingName = settingName.Replace("[", "\\[");
            settingName = settingName.Replace("]", "\\]");
            projectSchematicTitle = projectSchematicTitle + ": " + settingName + " - Mechanical APDL \\[[::apdl::getActiveLicense]\\]";

            Melmedex.MELMEDEX.Core.Addin.UpdateTitle(context, emArchiveRef, projectSchematicTitle);
        }

        /// <summary>
        /// Attach <see cref="PropertyTranslator"/> object to <paramref name="workspace"/>.
        /// </summary>
        internal static void SetPropertyTranslator(Workspace workspace, PropertyTranslator propertyTranslator)
        {
            // A null workspace means the current workspace. The same rule holds for every get, set
            // and remove helper in this class.
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(propertyTranslator);
            }
            else
            {
                workspace.AttachCustomData(propertyTranslator);
            }
        }

        /// <summary>
        /// Gets the <see cref="PropertyTranslator"/> object attached to <paramref name="workspace"/>.
        /// </summary>
        internal static PropertyTranslator GetPropertyTranslator(Workspace workspace)
        {
            if (workspace == null)
            {
                // Looked up by type from the workspace's custom data; the result is null when
                // nothing was attached.
                return Workspace.GetCurrentCustomData<PropertyTranslator>(string.Empty);
            }
            return workspace.GetCustomData<PropertyTranslator>(string.Empty);
        }

        /// <summary>
        /// End to unhook data model with views.
        /// </summary>
        private static void EndEditing(View view)
        {
            if (view == null)
            {
                return;
            }

            Workspace workspace = view.Workspace;
            if (workspace == null)
            {
                return;
            }

            // Delegates to the workspace overload once both null checks pass.
            EndEditing(workspace);
        }

        /// <summary>
        /// End to unhook data model with views.
        /// </summary>
        private static void EndEditing(Workspace workspace)
        {
            // Listening stops before the views are unhooked. The models stay attached to the
            // workspace, so a later StartEditing rehooks the same instances.
            StopEventListening(workspace);
            // unhook the tree model with the view
            DataTreeModel treeModel = GetTreeModelForOutlineView(workspace);
            if (treeModel != null)
            {
                DataView dataView = workspace.GetView("Data", true) as DataView;
                if (dataView != null)
                {
                    // The adapter that StartEditing stored on the tree model is what gets unhooked
                    // from the Data view.
                    dataView.UnhookViewModel(treeModel.TreeTableAdapter);
                }
            }

            // unhook the table model with the view
            TableModel tableModel = GetTableModelForPropertiesView(workspace);
            if (tableModel != null)
            {
                TableView propertyView = workspace.GetView("Property", true) as TableView;
                if (propertyView != null)
                {
                    propertyView.UnhookViewModel(tableModel);
                }
            }
        }

        /// <summary>
        /// Start event listening if data is not <see langword="null"/> for data tree and table models.
        /// </summary>
        private static void StartEventListening(Workspace workspace)
        {
            // Either model may be missing, so each one is started on its own.
            DataTreeModel treeModel = GetTreeModelForOutlineView(workspace);
            if (treeModel != null)
            {
                treeModel.StartEventListening();
            }

            TableModel tableModel = GetTableModelForPropertiesView(workspace);
            if (tableModel != null)
            {
                tableModel.StartEventListening();
            }
        }

        /// <summary>
        /// Stops event listeing for data tree and table models.
        /// </summary>
        private static void StopEventListening(Workspace workspace)
        {
            DataTreeModel treeModel = GetTreeModelForOutlineView(workspace);
            if (treeModel != null)
            {
                treeModel.StopEventListening();
            }

            TableModel tableModel = GetTableModelForPropertiesView(workspace);
            if (tableModel != null)
            {
                tableModel.StopEventListening();
            }
        }

        /// <summary>
        /// Gets the cell Id string by the ProjectSchematic view for the MELMEDEX container.
        /// </summary>
        /// <returns>Cell Id.</returns>
        private static string GetCellIdFromProjectSchematic(View view, DataContainerReference dcr)
        {
            // Returns an empty ID when the workspace has no project schematic view.
            View projectSchematicView = view.Workspace.GetView("ProjectSchematic", true);
            if (projectSchematicView == null)
            {
                return String.Empty;
            }

            // Uses this class's own GetIdForContainer, while UpdateTitle uses the UIHelpers
            // version.
            string cellId = GetIdForContainer(projectSchematicView, dcr);
            return cellId;
        }

        /// <summary>
        /// Gets the data reference of system which has the <c>UniqueSystemDirectory</c> name.
        /// </summary>
        /// <param name="context">Context to execute framework queries.</param>
        /// <param name="uniqueSystemDir">The unique system directory name.</param>
        /// <returns>System in current project which has the input unique system directory name.</returns>
        private static DataReference GetSystemFromUniqueDirectory(IQueryContext context, string uniqueSystemDir)
        {
            DataContainerReference projSchematicRef =
                context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            string systemTypeString = TypeSpecAttribute.GetTypeString(typeof(SystemEntity));
            // Scans every system entity in the project schematic's static container and returns
            // the first whose UniqueSystemDirectoryName matches, or null if none matches.
            foreach (DataReference systemRef in ProjectSchematicHelper.GetDataReferencesByType(context, projSchematicRef, systemTypeString))
            {
                string systemDir = DataModelHelper.GetProperty<string>(context, systemRef, "UniqueSystemDirectoryName");
                if (systemDir == uniqueSystemDir)
                {
                    return systemRef;
                }
            }
            return null;
        }

        private static string GetIdForContainer(View view, DataContainerReference dcRef)
        {
            var idStr = string.Empty;
            List<Coordinate> coordList;
            // A container missing from the view's coordinate map yields an empty ID.
            if (view.CoordinateMap.TryGetValue(dcRef, out coordList))
            {
                List<Coordinate>.Enumerator enumerator = coordList.GetEnumerator();
                enumerator.MoveNext();
                // The first coordinate's label starts the ID. Later labels are appended only when
                // they are non-empty and not already a substring of the ID so far; for example,
                // labels A, C, A give "A, C".
                idStr = IDManager.GetAlphabeticLabelFromCoordinate(enumerator.Current);
                while (enumerator.MoveNext())
                {
                    var tmpStr = IDManager.GetAlphabeticLabelFromCoordinate(enumerator.Current);
                    if (!string.IsNullOrEmpty(tmpStr) && !idStr.Contains(tmpStr))
                    {
                        // If the first label was empty, the next label is appended without a
                        // leading separator.
                        if (!string.IsNullOrEmpty(idStr))
                        {
                            idStr += ", ";
                        }
                        idStr += tmpStr;
                    }
                }
            }
            return idStr;
        }

        private static string GetSystemCaption(IQueryContext context,
                                               DataContainerReference dcrSetup,
                                               String containerType)
        {
            // Stays null unless the container's system has a component of the given container type
            // whose sharing is not Solo. In that case it becomes the system's DisplayText.
            string retVal = null;
            String uniqueSystemDir = GetSystemIdForContainer(context, dcrSetup);
            if (!string.IsNullOrEmpty(uniqueSystemDir))
            {
                // The system is resolved from its unique directory name. An unknown name, or a
                // system without a Components list, gives null.
                DataReference rootSystem = GetSystemFromUniqueDirectory(context, uniqueSystemDir);
                if (rootSystem == null)
                {
                    return retVal;
                }

                List<DataReference> dataReferences =
                    DataModelHelper.GetProperty<List<DataReference>>(context, rootSystem, "Components");
                if (dataReferences == null)
                {
                    return retVal;
                }
                foreach (DataReference dataReference in dataReferences)
                {
                    DataContainerReference container = DataModelHelper.GetProperty<DataContainerReference>(context, dataReference,
                                                                                                "DataContainer");
                    if (context.Project.GetContainerType(container) == containerType)
                    {
                        ComponentShare componentShare = DataModelHelper.GetProperty<ComponentShare>(context, dataReference,
                                                                                                    "DataSharing");
                        // The first matching component that is shared decides the result, and the
                        // loop stops there.
                        if (componentShare != ComponentShare.Solo)
                        {
                            retVal = DataModelHelper.GetProperty<string>(context, rootSystem, "DisplayText");
                            break;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets the unique system directory name of the system that holds the container.
        /// </summary>
        /// <param name="context">Context to execute framework queries.</param>
        /// <param name="container">Data container reference of a container.</param>
        /// <returns>Unique system directory name for the input container.</returns>
        private static string GetSystemIdForContainer(IQueryContext context, DataContainerReference container)
        {
            try
            {
                DataReference containingSystem = GetSystemForContainer(context, container);
                // When no system is found through the master component, the unique directory name
                // is obtained directly through a query on the container.
                if (containingSystem == null)
                {
                    return GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container) as string;
                }
                else
                {
                    string displayCaption = DataModelHelper.GetProperty<string>(context, containingSystem, "UniqueSystemDirectoryName");
                    return displayCaption;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the data reference of a system to which the input <paramref name="container"/> belongs.
        /// </summary>
        /// <param name="context">Context to execute framework queries.</param>
        /// <param name="container">Data container reference of a container.</param>
        /// <returns>System of the input container.</returns>
        private static DataReference GetSystemForContainer(IQueryContext context, DataContainerReference container)
        {
            try
            {
                // Walks from the container to its master component and then to the owning system,
                // using two blocking queries.
                DataReference masterComponentRef =
                   GetMasterComponentForContainerQuery.InvokeAndWait(context, container) as DataReference;
                return GetSystemForComponentQuery.InvokeAndWait(context, masterComponentRef) as DataReference;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region DataTreeModel Related
        /// <summary>
        /// Gets the data tree model for outline view.
        /// </summary>
        private static DataTreeModel GetTreeModelForOutlineView(Workspace workspace)
        {
            if (workspace == null)
            {
                return Workspace.GetCurrentCustomData<DataTreeModel>(String.Empty);
            }

            return workspace.GetCustomData<DataTreeModel>(String.Empty);
        }

        /// <summary>
        /// Sets the data tree model for outline view.
        /// </summary>
        private static void SetTreeModelForOutlineView(Workspace workspace, DataTreeModel treeModel)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(treeModel);
            }
            else
            {
                workspace.AttachCustomData(treeModel);
            }
        }

        /// <summary>
        /// Removes the data tree model for outline view.
        /// </summary>
        private static void RemoveTreeModelForOutlineView(Workspace workspace)
        {
            DataTreeModel treeModel = GetTreeModelForOutlineView(workspace);
            // Nothing attached means there is nothing to remove.
            if (treeModel == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<DataTreeModel>();
            }
            else
            {
                workspace.RemoveCustomData<DataTreeModel>();
            }
        }
        #endregion

        #region TableModel Related
        /// <summary>
        /// Gets the table model for properties view.
        /// </summary>
        private static TableModel GetTableModelForPropertiesView(Workspace workspace)
        {
            if (workspace == null)
            {
                return Workspace.GetCurrentCustomData<TableModel>(String.Empty);
            }

            return workspace.GetCustomData<TableModel>(String.Empty);
        }

        /// <summary>
        /// Sets the table model for properties view.
        /// </summary>
        private static void SetTableModelForPropertiesView(Workspace workspace, TableModel tableModel)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(tableModel);
            }
            else
            {
                workspace.AttachCustomData(tableModel);
            }
        }

        /// <summary>
        /// Removes the table model for properties view.
        /// </summary>
        private static void RemoveTableModelForPropertiesView(Workspace workspace)
        {
            // Nothing attached means there is nothing to remove.
            TableModel tableModel = GetTableModelForPropertiesView(workspace);
            if (tableModel == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<TableModel>();
            }
            else
            {
                workspace.RemoveCustomData<TableModel>();
            }
        }
        #endregion
        #endregion

        #region Event Handling
        /// <summary>
        /// Handle workspace close event.
        /// </summary>
        private static void HandleWorkspaceAboutToCloseEvent(IEvent eventInformation)
        {
            if ("WorkspaceAboutToClose" == eventInformation.Name)
            {
                Workspace workspace = eventInformation.GetData("Workspace") as Workspace;
                if (workspace == null)
                {
                    return;
                }
                // EndEditing finds the models through the workspace's custom data, so it must run
                // before RemoveWorkspaceSpecificData. In the reverse order its lookups would
                // return null and the views would stay hooked.
                EndEditing(workspace);
                RemoveWorkspaceSpecificData(workspace);
            }
        }

        /// <summary>
        /// Drops both models from the closing workspace. A later StartEditing in a workspace
        /// without them creates fresh ones.
        /// </summary>
        private static void RemoveWorkspaceSpecificData(Workspace workspace)
        {
            RemoveTreeModelForOutlineView(workspace);
            RemoveTableModelForPropertiesView(workspace);
        }

        private static void HandleResetWorkspace(IEvent eventInformation)
        {
            // Only the end of a "Reset Workspace" GUI transaction counts, and only in an
            // interactive session.
            if (eventInformation.Topic == "GuiTransaction" && eventInformation.Name == "End" && eventInformation.Source == "Reset Workspace" && UIManager.IsRunningInteractively)
            {
                Workspace currentWorkspace = (Workspace)UIManager.Instance.GetActiveWorkspace();

                if (currentWorkspace == null)
                {
                    return;
                }

                // Other layouts are left alone; only the setup workpage is rehooked after a reset.
                if (currentWorkspace.Layout != MELMEDEXSetupWorkpage)
                {
                    return;
                }

                View projectSchematicView = currentWorkspace.GetView("ProjectSchematic");
                if (projectSchematicView == null)
                {
                    return;
                }

                StartEditing(projectSchematicView);
            }
        }

        private static void HandleActiveLayoutChangedEvent(IEvent eventInformation)
        {
            if ("LayoutChanged" != eventInformation.Name)
            {
                return;
            }
            ActiveLayoutChangedEvent layoutChanged = eventInformation as ActiveLayoutChangedEvent;
            if (layoutChanged == null)
            {
                return;
            }

            Workspace activeWorkspace = layoutChanged.ActiveWorkspace;
            if (activeWorkspace == null)
            {
                return;
            }

            // Moving to any other layout drops the translator and unhooks through the project
            // schematic view. EndEditing(View) does nothing when that view is null.
            if (layoutChanged.NewLayout != MELMEDEXSetupWorkpage)
            {
                View projSchematicView = activeWorkspace.GetView("ProjectSchematic", true);
                if (projSchematicView != null)
                {
                    UnregisterPropertyTranslatorForProjectSchematicView(projSchematicView);
                }
                EndEditing(projSchematicView);
                return;
            }
            // Moving to the setup workpage also drops the translator and unhooks, here through the
            // workspace itself. Hooking up again is left to the tab-context and reset handlers,
            // which call StartEditing.
            View projectSchematicView = activeWorkspace.GetView("ProjectSchematic", true);
            if (projectSchematicView != null)
            {
                UnregisterPropertyTranslatorForProjectSchematicView(projectSchematicView);
            }
            EndEditing(activeWorkspace);
        }

        private static void HandleActiveTabContextChangedEvent(IEvent eventInformation)
        {
            if ("TabContextChanged" != eventInformation.Name)
            {
                return;
            }
            ActiveTabContextChangedEvent tabContextChanged = eventInformation as ActiveTabContextChangedEvent;
            if (tabContextChanged == null)
            {
                return;
            }
            TabContext current = tabContextChanged.Current;
            if (current == null || tabContextChanged.View == null)
            {
                return;
            }

            // A tab on the setup workpage hooks the views, but only when its source is a setup
            // container.
            if (current.AssociatedLayout == MELMEDEXSetupWorkpage)
            {
                DataContainerReference container = current.Source as DataContainerReference;
                if (container == null)
                {
                    return;
                }
                // Here the type is read from container.Type, whereas the other checks ask the
                // project for the container type.
                if (container.Type != SubLayout)
                {
                    return;
                }
                View view = current.Workspace.GetView("ProjectSchematic", true);
                if (view != null)
                {
                    StartEditing(view);
                }
            }
            else if (current.AssociatedLayout == "Schematic")
            {
                // A tab on the Schematic layout registers the property translator instead, still
                // subject to the single-selection and type checks inside that method.
                View view = current.Workspace.GetView("ProjectSchematic", true);
                if (view != null)
                {
                    RegisterPropertyTranslatorForProjectSchematicView(view);
                }
            }
        }

        private static void HandleSelectionEvent(IEvent eventInformation)
        {
            UISelectionEvent es = eventInformation as UISelectionEvent;
            if (es == null)
            {
                return;
            }
            if (!(es.View is ProjectSchematicView))
            {
                return;
            }
            // For example, one setup cell selected on the Schematic layout registers the
            // translator. One other cell, a cleared selection or several cells unregister it. One
            // setup cell on any other layout changes nothing.
            if (es.GetChange<DataContainerReference>() != UISelectionChange.Clear && es.GetSelection<DataContainerReference>().Count == 1)
            {
                if (GUIFilters.IsMELMEDEXSetupSelected(es.View))
                {
                    if (es.View.Workspace.Layout == "Schematic")
                    {
                        RegisterPropertyTranslatorForProjectSchematicView(es.View);
                    }
                }
                else
                {
                    UnregisterPropertyTranslatorForProjectSchematicView(es.View);
                }
            }
            else
            {
                UnregisterPropertyTranslatorForProjectSchematicView(es.View);
            }
        }

        private void Instance_EntityModified(object sender, FrameworkEventArgs e)
        {
            DataReference entity = e.EventInformation.GetData("Entity") as DataReference;
            if (entity == null)
            {
                return;
            }
            // This flag becomes true only when a System entity's modified properties include
            // DisplayText.
            bool desktopInstalled = false;
            if (entity.Type == "System")
            {
                ReadOnlyCollection<string> properties = e.EventInformation.GetData("Properties") as ReadOnlyCollection<string>;
                if (properties == null)
                {
                    // A System change without a property list is ignored.
                    return;
                }
                foreach (string property in properties)
                {
                    if (property == "DisplayText")
                    {
                        desktopInstalled = true;
                        break;
                    }
                }
            }

            // A rename of a system whose BaseName is "APDL" triggers a title refresh for that
            // system's setup container.
            if (desktopInstalled && entity.BaseName == "APDL")
            {
                DataContainerReference melmedexDRef;
                // The read lock on the entity's container is held only for the lookup and is
                // released before UpdateTitle runs.
                using (e.Context.ContainerReadLock(entity.Container))
                {
                    melmedexDRef = Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataContainerReferenceByContainerType(SubLayout, e.Context, entity);
                }
                UpdateTitle(e.Context, melmedexDRef, null);
            }
        }

        void FrameworkEvents_DP_Switched(object sender, FrameworkEventArgs e)
        {
            // Only switches that change the base design point are handled.
            if ((bool)e.EventInformation.GetData("ChangeBaseDesignPoint"))
            {
                if (UIManager.IsRunningInteractively && UIManager.Instance.AllWorkspaces != null)
                {
                    foreach (Workspace ws in UIManager.Instance.AllWorkspaces)
                    {
                        // Each workspace whose current tab is labelled "Analysis" is unhooked and
                        // hooked again. This repoints its tree model at the setup container found
                        // from its active view.
                        if (ws.CurrentTab.Label == "Analysis")
                        {

                            EndEditing(ws);
                            StartEditing(ws.ActiveView);

                        }

                    }
                }
            }
        }

        void UIEvents_ViewCoordinateMapChanged(object sender, FrameworkEventArgs e)
        {
            ViewCoordinateMapChangedEvent viewCoordinateMapChangedEvent = e.EventInformation as ViewCoordinateMapChangedEvent;
            if (viewCoordinateMapChangedEvent != null)
            {
                IQueryContext ctxt = CurrentContext.AsQueryContext;
                // Every setup container in the project gets its title rebuilt. The event's view is
                // passed so that cell IDs are read from the view whose coordinates changed.
                foreach (DataContainerReference container in ctxt.Project.GetContainers())
                {
                    string containerType = ctxt.Project.GetContainerType(container);
                    if (containerType == SubLayout)
                    {
                        UpdateTitle(CurrentContext.AsCommandContext, container, viewCoordinateMapChangedEvent.View);
                    }
                }
            }
        }
        #endregion
    }
}
