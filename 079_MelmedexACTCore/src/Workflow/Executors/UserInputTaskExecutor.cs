/*
 * Builds and shows the on-screen panel for a user-input workflow task, then exposes it through
 * IPanel. InternalExecute looks up the panel definition by the task's panel name, creates the
 * renderer, sets up a controller and callbacks, and adds a context menu. In debug mode it also
 * adds private console, log, workflow, settings and debug-tool dialogs. It then builds views from
 * the definition, makes the panel current, shows it, and registers each non-private component's
 * methods under "UI." names for the scripting language. The panel field doubles as a first-run
 * flag, so later executions skip all of this, and CleanUp removes the registrations that the first
 * run added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels.Console;
using Melmedex.ACT.Core.UI.Views;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Language.Core;
using Melmedex.Core.Locale;
using AppModel = Melmedex.ACT.Core.XmlDataModel.Application;
using Panel = Melmedex.ACT.Core.XmlDataModel.Application.Panel;
using CComponent = Melmedex.ACT.Core.XmlDataModel.UI.Component;

namespace Melmedex.ACT.Core.Workflow.Executors
{
    public class UserInputTaskExecutor : TaskExecutor, IPanel
    {
        /// <summary>
        /// Renderer created on first execution. While it is null, InternalExecute performs the full
        /// setup; the IPanel members and CleanUp all read through it.
        /// </summary>
        protected PanelComponentRenderer _panel;

        private UIContainer _logContainer;
        private UIContainer _consoleContainer;
        private PanelComponentRenderer _logPanel;
        private ConsoleUIPanel _consolePanel;
        /// <summary>
        /// Created only in debug mode; WorkflowComp_PopupMenuCalled fills it with product settings
        /// and shows it.
        /// </summary>
        private DialogComponentRenderer _settingsDialog;

        /// <summary>
        /// Set only after the lookup by name succeeds.
        /// </summary>
        protected Panel _panelModel;

        /// <summary>
        /// Each of these callbacks is invoked only when it is non-null and IsValid.
        /// </summary>
        [DataModelCallbackMap("OnPanelInitialized")]
        protected ActionCallback<IPanelComponent> OnPanelInitialized;

        [DataModelCallbackMap("OnPanelShown")]
        protected ActionCallback<IPanelComponent> OnPanelShown;

        [DataModelCallbackMap("OnPanelHidden")]
        protected ActionCallback<IPanelComponent> OnPanelHidden;

        /// <summary>
        /// Shared context menu, added to the panel as an independent component named
        /// GenericContextMenu, with a width of 140.
        /// </summary>
        protected PopupMenuComponentRenderer _popup = null;

        public UserInputTaskExecutor(Task task, CustomApplication.Application application) : base(task, application)
        {

        }

        /// <summary>
        /// Comes from AttributeHelper, or failing that is an instance of the type named in the
        /// definition's Class, built with the panel renderer as its constructor argument. It stays
        /// null if neither source yields one.
        /// </summary>
        public object Controller { get; private set; }

        /// <summary>
        /// Views keyed by name. Add throws on a duplicate name, so two views with the same name in
        /// one panel definition stop setup partway through.
        /// </summary>
        private Dictionary<string, View> _views = new Dictionary<string, View>();

        protected override void InternalExecute()
        {
            // Assigned only in debug mode and checked before showing, so normal mode shows no
            // debug tools.
            DialogComponentRenderer dialogDebugTools = null;

            var userInputTask = _task as UserInputTask;
            // Tasks of any other type are ignored.
            if (userInputTask == null)
                return;
            if (_panel == null)
            {
                // Do the panel stuff only for first execution
                string panelName = userInputTask.PanelName;
                Panel panelModel = _application.ApplicationDefinition.DataModel.Panels.FirstOrDefault(p => p.Name == panelName);
                // On failure _panel stays null, so the next execution tries the lookup again.
                if (panelModel == null)
                {
                    Log.WriteError(Melmedex.Core.Locale.Message.Format("Can't find panel '{0}'.", panelName));
                    return;
                }
                _panelModel = panelModel;

                // MainContainer must be a UIContainer: otherwise the `as` cast gives null and this
                // call throws NullReferenceException.
                var panel = (_application.MainContainer as UIContainer).CreatePanelComponentRenderer(panelModel.Layout);
                _panel = panel;

                // First attempt: the helper receives the extension, the panel definition and this
                // executor, and may return a controller.
                Controller = AttributeHelper.InitializeCallbacksAndController(_application.Extension, panelModel, this);
                // Fallback runs only when no controller came back and the definition names a
                // class. If Type.GetType cannot resolve that name, Controller stays null and no
                // error is logged.
                if (Controller == null && !String.IsNullOrWhiteSpace(panelModel.Class))
                {
                    var t = Type.GetType(panelModel.Class);
                    if (t != null)
                    {
                        Controller = Activator.CreateInstance(t, _panel);
                        if (Controller == null)
                        {
                            var errorMessage = Melmedex.Core.Locale.Message.Format("Can't create controller '{0}' for application {1}.", panelModel.Class, panelModel.Name);
                            Log.WriteError(errorMessage);
                            throw new Exception(errorMessage);
                        }

                        // Callbacks are bound again, this time against the newly created
                        // controller.
                        AttributeHelper.InitializeCallbacks(this, false, Controller, panelModel.GetType(), null, _application);
                    }
                }

                CComponent popupMenuComponent = new CComponent()
                {
                    Name = "GenericContextMenu",
                    ComponentType = "popupMenuComponent"
                };
                // If the renderer returned is not a PopupMenuComponentRenderer, the cast gives
                // null and the next line throws.
                _popup = _panel.AddIndependantComponent(popupMenuComponent, true) as PopupMenuComponentRenderer;

                _popup.Width = 140;

                // Every dialog in this block is marked IsPrivate, so Register skips it and scripts
                // never see it.
                if (_application.ApplicationContext.DebugMode)
                {
                    WorkflowComponentRenderer workflowComp = null;

                    // Settings dialog

                    _settingsDialog = _panel.AddIndependantComponent("dialogComponent", "createEntityDialog") as DialogComponentRenderer;
                    _settingsDialog.IsPrivate = true;

                    _settingsDialog.HeightType = ComponentLengthType.FitToContent;
                    _settingsDialog.AddCSSProperty("background-color", "#414042");
                    _settingsDialog.Title = "Settings";
                    _settingsDialog.Width = 200;
                    // The "Properties" component fetched below, and again in
                    // WorkflowComp_PopupMenuCalled, is looked up in the dialog after this layout
                    // is applied.
                    _settingsDialog.SetLayout(UIFactories.GetLayoutDefinitionByName("OnlyPropertyLayout"));
                    _settingsDialog.ShowHeader = true;
                    _settingsDialog.CloseWhenClickOutside = true;
                    _settingsDialog.Modal = false;
                    _settingsDialog.Resizable = false;
                    _settingsDialog.Closable = true;
                    _settingsDialog.Animation = DialogAnimation.Fade;

                    _settingsDialog.Opacity = 0.9;

                    var propCompRenderer = _settingsDialog.GetComponent<PropertiesComponentRenderer>("Properties");
                    propCompRenderer.WidthType = ComponentLengthType.Fixed;
                    propCompRenderer.Width = 100;
                    propCompRenderer.HeightType = ComponentLengthType.FitToContent;
                    propCompRenderer.AddCSSProperty("background-color", "transparent");
                    propCompRenderer.LabelColor = "#FFF";
                    propCompRenderer.OneLineDisplay = false;

                    // ACT Console
                    var consoleDialog = _panel.CreateDialog<ConsoleUIPanel>("ConsoleDialog", "consoleComponent", Melmedex.Core.Locale.Message.Format("ACT Console"), 400, 400, out _consolePanel, 5, "DefaultConsoleLayout");
                    consoleDialog.IsPrivate = true;
                    _consolePanel.SetContext(_application.ApplicationContext, _application.Extension);

                    if (_application.Extension == null)
                        _consolePanel.SetDefaultScope();

                    consoleDialog.Modal = false;
                    consoleDialog.Closable = true;
                    consoleDialog.Collapsable = true;
                    consoleDialog.KeepDimensionAndPosition();

                    // ACT Log
                    var logDialog = _panel.CreateDialog("LogDialog", "logComponent", Melmedex.Core.Locale.Message.Format("Log"), 400, 400, 5);

                    logDialog.IsPrivate = true;
                    logDialog.Modal = false;
                    logDialog.Closable = true;
                    logDialog.Collapsable = true;
                    logDialog.KeepDimensionAndPosition();

                    var dialogWorkflow = _panel.CreateDialog<WorkflowComponentRenderer>("WorkflowDialog", "workflowComponent", "Workflow", 600, 130, out workflowComp);
                    dialogWorkflow.IsPrivate = true;
                    // Shows the task's own workflow. A popup on a node raises PopupMenuCalled,
                    // which opens the settings dialog.
                    workflowComp.SetWorkflow(userInputTask.Workflow);
                    workflowComp.PopupMenuCalled += WorkflowComp_PopupMenuCalled;
                    dialogWorkflow.Modal = false;
                    dialogWorkflow.Closable = true;
                    dialogWorkflow.Collapsable = true;
                    dialogWorkflow.KeepDimensionAndPosition();

                    // Debug tools
                    ComponentListComponentRenderer listRendererDebugTools = null;
                    // A row of icon buttons, placed at 250,0 with a single left-aligned line.
                    dialogDebugTools = _panel.CreateDialog<ComponentListComponentRenderer>("DebugTools", "componentListComponent", "Debug Tools", 240, 40, out listRendererDebugTools);

                    dialogDebugTools.IsPrivate = true;
                    dialogDebugTools.SetPosition(250, 0);
                    dialogDebugTools.Modal = false;
                    dialogDebugTools.Collapsable = true;

                    listRendererDebugTools.Alignment = ComponentListAlignment.OneLineLeft;
                    listRendererDebugTools.SetOffset(0, 0);
                    listRendererDebugTools.AddCSSProperty("background-color", "#c0ffc0");

                    // Each button gets a label, an icon path and a description, then a 32×32 icon.
                    // This first button, labelled Log, opens logDialog through UICallDelegate.
                    var buttonConsole = listRendererDebugTools.AddComponent<ButtonComponentRenderer>("buttonComponent", "buttonLog");
                    buttonConsole.SetBasicDatas(Melmedex.Core.Locale.Message.Format("Log"), "images/log.png", Melmedex.Core.Locale.Message.Format("Opens Log"));
                    buttonConsole.SetImageSize(32, 32);
                    buttonConsole.ButtonClicked += (IComponentRenderer renderer, PositionDimensionButtonClickedEventArgs args) =>
                    {
                        _application.UICallDelegate(new Action(() =>
                        {
                            logDialog.Show();
                        }));
                    };

                    // The button labelled Console shows the console dialog and refreshes it, both
                    // inside one UICallDelegate call.
                    var buttonLog = listRendererDebugTools.AddComponent<ButtonComponentRenderer>("buttonComponent", "buttonConsole");
                    buttonLog.SetBasicDatas(Melmedex.Core.Locale.Message.Format("Console"), "images/console.png", Melmedex.Core.Locale.Message.Format("View ACT Console"));
                    buttonLog.SetImageSize(32, 32);
                    buttonLog.ButtonClicked += (IComponentRenderer renderer, PositionDimensionButtonClickedEventArgs args) =>
                    {
                        _application.UICallDelegate(new Action(() =>
                        {
                            consoleDialog.Show();
                            consoleDialog.Refresh();
                        }));

                    };

                    var buttonShowWorkflow = listRendererDebugTools.AddComponent<ButtonComponentRenderer>("buttonComponent", "buttonWorklow");
                    buttonShowWorkflow.SetBasicDatas(Melmedex.Core.Locale.Message.Format("Workflow"), "images/extensionSettings.png", Melmedex.Core.Locale.Message.Format("View application workflow"));
                    buttonShowWorkflow.SetImageSize(32, 32);
                    // This handler shows the workflow dialog and refreshes the graph directly, not
                    // through UICallDelegate.
                    buttonShowWorkflow.ButtonClicked += (IComponentRenderer renderer, PositionDimensionButtonClickedEventArgs args) =>
                    {
                        dialogWorkflow.Show();
                        workflowComp.Refresh();
                    };

                    // The Reload button asks the reload service to reload the extension's
                    // definition.
                    var buttonReload = listRendererDebugTools.AddComponent<ButtonComponentRenderer>("buttonComponent", "buttonReload");
                    buttonReload.SetBasicDatas(Melmedex.Core.Locale.Message.Format("Reload"), "images/reload.png", Melmedex.Core.Locale.Message.Format("Reload extensions"));
                    buttonReload.SetImageSize(32, 32);

                    buttonReload.ButtonClicked += (IComponentRenderer renderer, PositionDimensionButtonClickedEventArgs args) =>
                    {
                        // Reload reads _application.Extension.Definition, so this button does
                        // nothing when the application has no extension.
                        if (_application.Extension != null)
                            _application.ApplicationContext.Manager.GetReloadServices().ReloadExtension(_application.Extension.Definition, true);
                    };
                }

                // Runs after the layout and debug dialogs exist, but before views are built and
                // the panel is shown. The callback can therefore reach layout components but not
                // views.
                if (OnPanelInitialized != null && OnPanelInitialized.IsValid)
                    OnPanelInitialized.Invoke(_panel);

                // Optional: filled only when the layout has a "Title" component of this renderer
                // type, using the application name and icon path.
                var headerComp = panel.GetComponent("Title") as StartPageHeaderComponentRenderer;
                if (headerComp != null)
                {
                    headerComp.SetData(_application.ApplicationDefinition.DataModel.Name, _application.ApplicationDefinition.GetIconPath());
                }

                // Create views based on panel definition
                foreach (var viewdef in panelModel.Views)
                {
                    if (viewdef is AppModel.FileToolbarView)
                    {
                        var fileToolbarView = new FileToolbarView(_application, viewdef as AppModel.FileToolbarView, _panel);
                        fileToolbarView.Initialize();
                        _views.Add(fileToolbarView.Name, fileToolbarView);
                        continue;
                    }

                    if (viewdef is AppModel.DialogProgressMonitorView)
                    {
                        var progressMonitorView = new DialogProgressMonitorView(_application, _panel, viewdef as AppModel.DialogProgressMonitorView);
                        progressMonitorView.Initialize();
                        _views.Add(progressMonitorView.Name, progressMonitorView);
                        continue;
                    }

                    if (viewdef is AppModel.DataModelView)
                    {
                        var dataModelViewdef = viewdef as AppModel.DataModelView;
                        var dataModelName = dataModelViewdef.DataModel;
                        // A DataModelView is made only for task output data named "DataModel"
                        // whose wrapped DataModelInstance has the name the definition asks for. No
                        // match creates no view; several matches create several views, and Add
                        // throws if their names collide.
                        foreach (var outputData in userInputTask.GetOutputsData().Where(obj => obj.Name == "DataModel"))
                        {
                            // Each such output's node must be a Data wrapping a DataModelInstance;
                            // otherwise the casts give null and the Name read throws.
                            var dataModel = (outputData.Node as Data).InnerData as DataModelInstance;
                            if (dataModel.Name == dataModelName)
                            {
                                var view = new DataModelView(_application, dataModel, viewdef as AppModel.DataModelView, _panel);
                                view.Initialize();
                                _views.Add(view.Name, view);
                            }
                        }
                        continue;
                    }
                    if (viewdef is AppModel.ActionsView)
                    {
                        var view = new ActionsView(_application, viewdef as AppModel.ActionsView, _panel);

                        view.Initialize();
                        _views.Add(view.Name, view);
                        continue;
                    }
                    if (viewdef is AppModel.BrowserView)
                    {
                        var view = new BrowserView(_application, viewdef as AppModel.BrowserView, _panel);

                        view.Initialize();
                        _views.Add(view.Name, view);
                        continue;
                    }
                }

                // The panel becomes current and is shown before script registration and before
                // OnPanelShown. That callback therefore sees a visible panel whose components are
                // already registered.
                _application.CurrentPanel = this;
                _application.MainContainer.ShowPanel(_panel);
                if (dialogDebugTools != null)
                    dialogDebugTools.Show();

                Register(_panel);

                if (OnPanelShown != null && OnPanelShown.IsValid)
                    OnPanelShown.Invoke(_panel);
            }
        }

        /// <summary>
        /// Recursively registers each component's methods under "UI." plus a dotted path. For
        /// example, panel "Main" holding "Ok" and sub-panel "Form" with "Name" registers UI.Main,
        /// UI.Main.Ok, UI.Main.Form and UI.Main.Form.Name. A private component is skipped together
        /// with all of its children.
        /// </summary>
        void Register(ComponentRenderer comp, string prefix = "")
        {
            if (comp.IsPrivate)
                return;

            var name = prefix + comp.Name;

            Melmedex.ACT.Language.Core.Helpers.RegisterMethods("UI." + name, comp);
            if (comp is PanelComponentRenderer)
            {
                name += ".";
                // Only PanelComponentRenderer children are walked, each prefixed with its parent's
                // dotted name.
                foreach (var subComp in (comp as PanelComponentRenderer).GetComponents().Values)
                    Register(subComp, name);
            }
        }

        /// <summary>
        /// Mirrors Register with the same names and the same skipping of private components. It
        /// removes exactly what Register added, as long as the tree and the IsPrivate flags are
        /// unchanged.
        /// </summary>
        void UnRegister(ComponentRenderer comp, string prefix = "")
        {
            if (comp.IsPrivate)
                return;

            var name = prefix + comp.Name;

            Melmedex.ACT.Language.Core.Helpers.UnRegisterMethods("UI." + name, comp);
            if (comp is PanelComponentRenderer)
            {
                name += ".";
                foreach (var subComp in (comp as PanelComponentRenderer).GetComponents().Values)
                    UnRegister(subComp, name);
            }
        }

        /// <summary>
        /// Subscribed only in debug mode, where _settingsDialog exists; tags that are not
        /// ProductTask are ignored.
        /// </summary>
        private void WorkflowComp_PopupMenuCalled(object sender, PopupMenuEventArgs e)
        {
            // When popup menu is called on a workflow node, we show the settings dialog
            if (e.Tag is ProductTask)
            {
                ProductTask task = e.Tag as ProductTask;
                string productName = task.ProductName;
                var settings = task.Settings;

                // Settings are created once from a new product instance and cached on the task.
                // Later popups on the same node reuse them, edits included.
                if (settings == null)
                {
                    var product = _application.ProductsFactory.CreateProduct(productName) as Melmedex.ACT.Core.Products.Product;
                    settings = product.GetSettings();
                    task.Settings = settings;
                }

                // A fresh group is built on every popup. Each settings object adds its properties
                // to it, and the combined list replaces whatever the dialog showed before.
                SimRootPropertyGroup group = new SimData.SimRootPropertyGroup(_application, null, null);
                foreach (var sett in settings)
                    sett.GetAllProperties(group);
                var propComp = _settingsDialog.GetComponent<PropertiesComponentRenderer>("Properties");
                propComp.SetProperties(group.Properties);
                _settingsDialog.GetComponent("Properties").Refresh();

                // The dialog opens at the coordinates carried by the event.
                _settingsDialog.SetPosition(e.X, e.Y);
                _settingsDialog.Show(true);
            }
        }

        #region IPanel Members

        /// <summary>
        /// These members forward to _panel, so they throw NullReferenceException before the first
        /// successful execution.
        /// </summary>
        public IContainer Container
        {
            get
            {
                return _panel.Container;
            }
        }

        public string Layout
        {
            get
            {
                return _panel.Layout;
            }
        }

        public IComponentRenderer GetComponent(string name)
        {
            return _panel.GetComponent(name);
        }

        public IComponentRenderer GetComponent(IEnumerable<string> path)
        {
            return _panel.GetComponent(path);
        }

        #endregion

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name. Views exist only after the first
        /// successful execution.
        /// </summary>
        public View GetView(string name)
        {
            return _views[name];
        }

        /// <summary>
        /// Removes the "UI." registrations made at the end of the first execution; the panel and
        /// views stay in place.
        /// </summary>
        public void CleanUp()
        {
            UnRegister(_panel);
        }
    }
}
