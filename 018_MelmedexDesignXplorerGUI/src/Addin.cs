/*
 * Hooks DesignXplorer into the host UI and defines the events its views exchange. Load creates the
 * run-script observer and adds it to the command session; the GUI Load then registers the
 * assembly's items, the image directory and the toolbar visibility callbacks, subscribes to the
 * "Workspace" topic, connects that observer, and creates the tab observer and the design-points
 * context-menu mediator. Receive gives each new workspace a SchematicSelectionMediator and
 * disposes it when the workspace is about to close. Static helpers build coordinate labels and
 * display texts for selections, and ask the user to confirm parameter changes. The event classes
 * store their values under string keys, and their filters match by event type.
 */
using Melmedex.Core.Units;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;

using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;

using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Queries;

using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using static Melmedex.UI.Views.TableModel;
using Melmedex.UI.Workspaces;
using Melmedex.UI.Toolkit;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;

using Coordinate = Melmedex.UI.Coordinate;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// DesignXplorer GUI add-in.
    /// </summary>
    public sealed class Addin : AddinBase, IDefineGui, IDisposable, IEventObserver
    {
        internal const string DesignXplorerWorkpage = "DesignXplorerWorkpage";

        /// <summary>
        /// Created by Load and connected in the GUI Load, and disposed in Dispose; Unload also
        /// removes it from the command manager.
        /// </summary>
        private TabEventObserver _tabEventObserver = null;
        /// <summary>
        /// Dispose and the GUI Load do not check this field for null, so they expect Load to have
        /// run first.
        /// </summary>
        private RunScriptObserver _runScriptObserver = null;

        /// <summary>
        /// Set only by the GUI Load, so it stays null if the GUI was never defined; Dispose checks
        /// for that case.
        /// </summary>
        private DesignPointsTableModelContextMenuMediator _designPointsTableModelContextMenuMediator = null;

        /// <summary>
        /// Uses the same custom-data key as UIExtensions.GetDXSelectedModel, so both pairs of
        /// helpers read and write one shared value per workspace.
        /// </summary>
        internal static DataReference SelectedModel(Workspace workspace)
        {
            return workspace.GetCustomData<DataReference>("Melmedex.DesignXplorer.SelectedModel");
        }

        internal static void SetSelectedModel(Workspace workspace, DataReference model)
        {
            workspace.AttachCustomData("Melmedex.DesignXplorer.SelectedModel", model);
        }

        /// Registers toolbar button's invisiblity callbacks.
        private static void RegisterToolbarProjectButtonsInvisibilityCallbacks()
        {
            // Nothing to do for headless mode.
            if (!UIManager.IsRunningInteractively)
                return;

            // The single callback decides the visibility of all five buttons, and it is registered
            // only when the UI runs interactively.
            List<string> toolbarButtonNames = new List<string>() {
                ToolbarButtonNames.Import,
                ToolbarButtonNames.Reconnect,
                ToolbarButtonNames.RefreshProject,
                ToolbarButtonNames.UpdateAllDesignPoints,
                ToolbarButtonNames.UpdateProject
            };

            UIManager.Instance.RegisterToolbarButtonInvisibilityCallback(toolbarButtonNames, UpdateModelContainerBaseGuiOp.ApplicableViewsGuiItemCallback);
        }

        /// <summary>
        /// Loads the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Load(AddinLoadContext context)
        {
            // Runs whether or not a GUI is defined; the GUI Load only connects this observer
            // later.
            _runScriptObserver = new RunScriptObserver();
            context.CommandManager.AddSessionObserver(_runScriptObserver);
        }

        /// <summary>
        /// Unloads the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Unload(AddinUnloadContext context)
        {
            // Dispose runs first and disposes the observer, which is then removed from the
            // session.
            Dispose();
            context.CommandManager.RemoveSessionObserver(_runScriptObserver);
        }

        void IDefineGui.Load(GuiDefineContext context)
        {
            context.RegisterAllFromExecutingAssembly();

            // This is the same directory that ImageHelper loads its images from.
            string imageDir = Path.Combine(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath, "Addins", "Images");
            context.RegisterImageDirectory(imageDir);

            RegisterToolbarProjectButtonsInvisibilityCallbacks();

            // Subscribe to workspace events
            UIManager.Instance.EventManager.SubscribeTopic(this, "Workspace");

            // Depends on Load having created the observer; if the GUI Load ran first, this line
            // would throw.
            _runScriptObserver.Connect();

            _tabEventObserver = new TabEventObserver();
            _designPointsTableModelContextMenuMediator = new DesignPointsTableModelContextMenuMediator();
        }

        /// <summary>
        /// Returns false for a null entity or for a meta model that cannot be bound. Returns true
        /// without asking when the container has no meta model or the model is not yet solved.
        /// Otherwise it shows a Yes/No warning and returns true only on Yes. For example, a custom
        /// DOEModel where "Enabled" was not modified gets the message about keeping the valid
        /// points.
        /// </summary>
        public static bool ParameterChangeIsConfirmed(IQueryContext context, DataReference entity, ReadOnlyCollection<string> propsModified)
        {
            if (entity == null)
            {
                return false;
            }

            DataReference metaModelRef = Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainer(context, entity.Container);
            if (metaModelRef == null)
            {
                return true;
            }
            var metaModelDO = context.Project.TryBind<ModelDataObject>(metaModelRef);
            if (metaModelDO == null)
            {
                return false;
            }

            // not yet solve.
            if (metaModelDO.SolveStatus == enumMMSolveStatus.NotYetSolved)
            {
                return true;
            }

            // msg stays null when "Enabled" is among the modified properties, or when the model is
            // neither a DOEModel nor a CorrelationModel. The generic message below is then used.
            string msg = null;
            // No impact to design points if the parameter value range changes.
            if (!propsModified.Contains("Enabled"))
            {
                if (metaModelRef.Type == "DOEModel")
                {
                    if ((metaModelDO as DOEModelDataObject).IsCustom(context))
                    {
                        msg = Message.Format("Click Yes to confirm the parameter changes. All generated data in this system will be cleared except the valid points. If you click No, no changes will be made. You can duplicate the system to define a new study if you do not wish to clear the data in this system.");
                    }
                    else
                    {
                        msg = Message.Format("Click Yes to confirm the parameter changes. All generated data in this system will be cleared. Click No to cancel the parameter changes. You can duplicate the system to define a new study if you do not wish to clear the data in this system, or you can change Design of Experiments Type to Custom before changing the parameter ranges in order to keep Design Points that fall within the new ranges.");
                    }
                }
                else if (metaModelRef.Type == "CorrelationModel")
                {
                    msg = Message.Format("Click Yes to confirm the parameter changes. All generated data in this system will be cleared except the valid points. If you click No, no changes will be made. You can duplicate the system to define a new study if you do not wish to clear the data in this system.");
                }
            }

            msg = msg ?? Message.Format("Click Yes to confirm the parameter changes. All generated data in this system will be cleared. If you click No, no changes will be made. You can duplicate the system to define a new study if you do not wish to clear the data in this system.");
            // Button2 is the default, so accepting the default answer keeps the parameters
            // unchanged.
            var result = MessageBox.Show((UIManager.Instance.MainWindow as FrameWindow).Window, msg, Message.Format("MELMEDEX DesignXplorer"),
                                                    MessageBoxType.Warning, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Uses only the first coordinate mapped to the container or system. Returns an empty
        /// string when the view is null, there is no entry, or the list is empty.
        /// </summary>
        internal static string GetSchematicCellCoordinates(ProjectSchematicView psView, object containerOrSystem)
        {
            List<Coordinate> label;
            if (psView != null && psView.CoordinateMap.TryGetValue(containerOrSystem, out label) && (label != null) && (label.Count > 0))
                return IDManager.GetAlphabeticLabelFromCoordinate(label[0]);

            return string.Empty;
        }

        /// <summary>
        /// Returns with the selected coordinate (A1,... etc.).
        /// </summary>
        /// <param name="outlineView">The outline view.</param>
        /// <returns>The coordinate.</returns>
        internal static string GetOutlineSelectedCellCoordinates(DataView outlineView)
        {
            if (outlineView != null)
            {
                GridView gridView = outlineView.Control as GridView;
                if (gridView != null && gridView.SelectedCells.Count > 0)
                {
                    GridViewCell cell = gridView.SelectedCells[0];
                    // Only the first selected cell counts; its start row index is shifted by one
                    // before labeling, while the start column index is used as it is.
                    Coordinate coordinate = new Coordinate() { Row = cell.StartRowIndex + 1, Column = cell.StartColumnIndex };
                    return IDManager.GetAlphabeticLabelFromCoordinate(coordinate);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// For example, coordinate "A3" and node "Parameters" give "Outline A3: Parameters", run
        /// through Message.Format.
        /// </summary>
        internal static string BuildLabelForOutlineSelection(string coordinateLabel, string nodeLabel)
        {
            return Message.Format("Outline {0}: {1}", coordinateLabel, nodeLabel);
        }

        internal static string BuildLabelForSchematicSelection(string coordinateLabel, string cellLabel)
        {
            return Message.Format("Schematic {0}: {1}", coordinateLabel, cellLabel);
        }

        /// <summary>
        /// Reads DisplayText from the container's master component while holding a read lock on its
        /// container. Returns empty when there is no master component.
        /// </summary>
        internal static string GetCellDisplayText(IQueryContext context, DataContainerReference selContainer)
        {
            DataReference dataReference = GetMasterComponentForContainerQuery.InvokeAndWait(context, selContainer);
            if (dataReference != null)
            {
                using (context.ContainerReadLock(dataReference.Container))
                {
                    return (string)context.Project.GetProperty(dataReference, "DisplayText");
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null, not an empty string, when the container has no master component.
        /// Otherwise, for cell "A1" and display text "Geometry" it returns "A1:Geometry", or just
        /// "Geometry" when no schematic coordinate is found.
        /// </summary>
        internal static string GetComponentLabel(IQueryContext context, ProjectSchematicView projectView, DataContainerReference container)
        {
            DataReference dataReference = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
            if (dataReference == null)
            {
                return null;
            }

            StringBuilder label = new StringBuilder();
            string cellId = GetSchematicCellCoordinates(projectView, container);

            if (!string.IsNullOrEmpty(cellId))
            {
                label.AppendFormat("{0}:", cellId);
            }

            using (context.ContainerReadLock(dataReference.Container))
            {
                label.Append((string)context.Project.GetProperty(dataReference, "DisplayText"));
            }

            return label.ToString();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Releases the shared image library; the singleton itself remains, but its
            // ImageLibrary is null afterwards.
            Singleton<ImageHelper>.Instance.Dispose();
            if (_tabEventObserver != null)
            {
                _tabEventObserver.Dispose();
            }
            _runScriptObserver.Dispose();

            // The mediator is disconnected rather than disposed.
            if (_designPointsTableModelContextMenuMediator != null)
                _designPointsTableModelContextMenuMediator.Disconnect();           
        }

        /// <summary>
        /// Receives the events from the "Workspace" topic subscribed in the GUI Load. Events with
        /// other names are ignored.
        /// </summary>
        public void Receive(IEvent eventInformation)
        {
            if (eventInformation.Name == "WorkspaceCreated")
            {
                Workspace workspace = eventInformation.GetData("Workspace") as Workspace;
                // Attached without a key; the close branch looks it up again by its type.
                workspace.AttachCustomData(new SchematicSelectionMediator(workspace));
            }
            else if (eventInformation.Name == "WorkspaceAboutToClose")
            {
                Workspace workspace = eventInformation.GetData("Workspace") as Workspace;
                SchematicSelectionMediator mediator = workspace.GetCustomData<SchematicSelectionMediator>();
                if (mediator != null)
                    mediator.Dispose();
            }
        }
    }

    /// <summary>
    /// Only non-null arguments are stored, so each getter returns null for a value that was never
    /// supplied.
    /// </summary>
    public class DXChartControllerEvent : DXStandardEvent
    {
        public DXChartControllerEvent(
            DataReference chart,
            DataReference entity,
            Melmedex.Graphics.Controller.IQualifier qualifier,
            string source) :
            base(DXChartControllerEvent.EventName, source)
        {
            if (chart != null)
                this.AddData("Chart", chart);
            if (entity != null)
                this.AddData("Entity", entity);
            if (qualifier != null)
                this.AddData("Qualifier", qualifier);
        }

        public const string EventName = "DXChartControllerEvent";

        public DataReference Chart
        {
            get
            {
                object value = GetData("Chart");
                if (value == null)
                    return null;
                else
                    return (DataReference)value;
            }
        }

        public DataReference Entity
        {
            get
            {
                object value = GetData("Entity");
                if (value == null)
                    return null;
                else
                    return (DataReference)value;
            }
        }

        public Melmedex.Graphics.Controller.IQualifier Qualifier
        {
            get
            {
                object value = GetData("Qualifier");
                if (value == null)
                    return null;
                else
                    return (Melmedex.Graphics.Controller.IQualifier)value;
            }
        }

        /// <summary>
        /// True only when the stored qualifier is a DataPointQualifier. The DataPointQualifier
        /// getter returns null for any other kind.
        /// </summary>
        public bool ProvidesDataPointQualifier
        {
            get
            {
                object data = GetData("Qualifier");
                return ((data != null) && (data is Melmedex.Graphics.Controller.DataPointQualifier));
            }
        }

        public Melmedex.Graphics.Controller.DataPointQualifier DataPointQualifier
        {
            get
            {
                object value = GetData("Qualifier");
                if (value == null)
                    return null;
                return value as Melmedex.Graphics.Controller.DataPointQualifier;
            }
        }

        /// <summary>
        /// Same check as ProvidesDataPointQualifier, but for PositionQualifier.
        /// </summary>
        public bool ProvidesPositionQualifier
        {
            get
            {
                object data = GetData("Qualifier");
                return ((data != null) && (data is Melmedex.Graphics.Controller.PositionQualifier));
            }
        }

        public Melmedex.Graphics.Controller.PositionQualifier PositionQualifier
        {
            get
            {
                object value = GetData("Qualifier");
                if (value == null)
                    return null;
                return value as Melmedex.Graphics.Controller.PositionQualifier;
            }
        }
    }

    /// <summary>
    /// Matches every DXChartControllerEvent instance, including those of derived types.
    /// </summary>
    public class DXChartControllerEventFilter : IEventFilter
    {
        #region IEventFilter Members

        public bool IsMatch(IEvent eventInfo)
        {
            return (eventInfo is DXChartControllerEvent);
        }

        #endregion
    }

    public class DXOutlineSelectionChangedEvent : DXStandardEvent
    {
        /// <summary>
        /// A null or empty coordLabel is not stored, and CoordinateLabel then returns an empty
        /// string. A null node or model reads back as null.
        /// </summary>
        public DXOutlineSelectionChangedEvent(Melmedex.UI.Views.View view, IDXTreeNodeTag selectedEntity, DataReference model, string coordLabel , string source) :
            base(DXOutlineSelectionChangedEvent.EventName, source)
        {
            if (view != null)
                this.AddData("View", view);
            if (selectedEntity != null)
                this.AddData("Entity", selectedEntity);
            if (model != null)
                this.AddData("Model", model);
            if (!string.IsNullOrEmpty(coordLabel))
                this.AddData("CoordinateLabel", coordLabel);
        }

        /// <summary>
        /// For selections that have no node and no coordinate label.
        /// </summary>
        public DXOutlineSelectionChangedEvent(Melmedex.UI.Views.View view, DataReference model, string source) : this(view, null, model, null, source)
        {
            
        }

        public const string EventName = "DXOutlineSelectionChanged";

        public IDXTreeNodeTag SelectedNode
        {
            get
            {
                object value = GetData("Entity");
                return (IDXTreeNodeTag)value;
            }
        }

        public DataReference Model
        {
            get
            {
                object value = GetData("Model");
                return (DataReference)value;
            }
        }

        public string CoordinateLabel
        {
            get
            {
                object value = GetData("CoordinateLabel");
                if (value == null)
                    return string.Empty;
                else
                    return (string)value;
            }
        }

        public Melmedex.UI.Views.View View
        {
            get 
            {
                object view = GetData("View");

                return view as Melmedex.UI.Views.View;
            }
        }
    }

    public class DXOutlineSelectionChangedEventFilter : IEventFilter
    {
        private readonly Melmedex.UI.Views.View _observedView = null;

        public DXOutlineSelectionChangedEventFilter() : this(null)
        {
        }

        /// <summary>
        /// Initializes a calling instance with the specified view will only see outline
        /// view changed notifications whose view is the specified view.  If the specified
        /// view is null, then all notifications will be observed.
        /// </summary>
        /// <param name="observedView">The outline view to observe or null to observe all
        /// outline view notifications.</param>
        public DXOutlineSelectionChangedEventFilter(Melmedex.UI.Views.View observedView)
        {
            _observedView = observedView;
        }

        #region IEventFilter Members

        /// <summary>
        /// With no observed view, every outline selection event matches. Otherwise only events
        /// whose View is that same instance match; equal but distinct views do not.
        /// </summary>
        public bool IsMatch(IEvent eventInfo)
        {
            return eventInfo is DXOutlineSelectionChangedEvent
                && (null == _observedView || object.ReferenceEquals((eventInfo as DXOutlineSelectionChangedEvent).View, _observedView));
        }

        #endregion
    }

    public class DXForcePropertyViewUpdateEvent : DXStandardEvent
    {
        public DXForcePropertyViewUpdateEvent(string source) :
            base(DXForcePropertyViewUpdateEvent.EventName, source)
        {
        }

        public const string EventName = "DXForcePropertyViewUpdateEvent";
    }

    public class DXForcePropertyViewUpdateEventFilter : IEventFilter
    {
        #region IEventFilter Members

        public bool IsMatch(IEvent eventInfo)
        {
            return eventInfo is DXForcePropertyViewUpdateEvent;
        }

        #endregion
    }

    public class DXRelationshipsVisibilityEvent : DXStandardEvent
    {
        /// <summary>
        /// Visible is stored only when true, so a false value and a missing value read back the
        /// same way.
        /// </summary>
        public DXRelationshipsVisibilityEvent(string source, bool visible) :
            base("DXRelationshipsVisibility", source)
        {
            if (visible)
            {
                this.AddData("Visible", visible);
            }
        }

        public bool Visible
        {
            get
            {
                // A missing "Visible" entry falls back to false.
                return (bool)(GetData("Visible") ?? false);
            }
        }
    }

    public class DXRelationshipsVisibilityEventFilter : IEventFilter
    {
        #region IEventFilter Members

        public bool IsMatch(IEvent eventInfo)
        {
            return eventInfo is DXRelationshipsVisibilityEvent;
        }

        #endregion
    }
}
