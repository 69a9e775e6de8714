/*
 * A workflow action that, the first time it runs, finds a panel definition by the name given in
 * its PanelName input and builds that panel in the application's main container. After building
 * the panel it attaches a controller and data-model callbacks. In debug mode it also adds a group
 * of private dialogs (settings, console, log, workflow and a debug tools bar). It then builds the
 * panel's views, shows the panel, and registers each non-private component's methods under a "UI."
 * path. The built _panel acts as a once-only guard, so later executions do nothing. The IPanel
 * members and CleanUp all work on that panel, so they need a successful execution first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Products;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels.Console;
using Melmedex.ACT.Core.UI.Views;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Core.Workflow.Executors
{
  /// <summary>
  /// Implements IPanel by forwarding Container, Layout and GetComponent to _panel, so these members
  /// can be used only after InternalExecute has built the panel.
  /// </summary>
  public class UserInputAction : ActionInstance, IPanel
  {
    /// <summary>
    /// Static, so every UserInputAction shares one definition, bound to the application passed on
    /// the latest call to GetCustomDefinition; a call with another application creates a new one.
    /// </summary>
    private static UserInputActionDefinition _definition;

    /// <summary>
    /// Built once by InternalExecute; while it is still null, each execution tries the whole setup
    /// again.
    /// </summary>
    protected PanelComponentRenderer _panel;

    private UIContainer _logContainer;
    private UIContainer _consoleContainer;
    private PanelComponentRenderer _logPanel;
    private ConsoleUIPanel _consolePanel;
    /// <summary>
    /// Created only in debug mode and filled later by WorkflowComp_PopupMenuCalled, which is itself
    /// wired only in debug mode.
    /// </summary>
    private DialogComponentRenderer _settingsDialog;

    protected Melmedex.ACT.Core.CustomApplication.Application _application;

    /// <summary>
    /// The panel definition whose Name matched the PanelName input.
    /// </summary>
    protected Melmedex.ACT.Core.XmlDataModel.Application.Panel _panelModel;

    /// <summary>
    /// Invoked with the panel after the panel and the debug dialogs exist but before any view is
    /// created, and only when the callback is set and IsValid.
    /// </summary>
    [Melmedex.ACT.Core.Attributes.DataModelCallbackMap("OnPanelInitialized")]
    protected ActionCallback<Melmedex.ACT.Interfaces.UserInterface.Components.IPanelComponent> OnPanelInitialized;
    /// <summary>
    /// Invoked after the panel has been shown and its components registered.
    /// </summary>
    [Melmedex.ACT.Core.Attributes.DataModelCallbackMap("OnPanelShown")]
    protected ActionCallback<Melmedex.ACT.Interfaces.UserInterface.Components.IPanelComponent> OnPanelShown;
    [Melmedex.ACT.Core.Attributes.DataModelCallbackMap("OnPanelHidden")]
    protected ActionCallback<Melmedex.ACT.Interfaces.UserInterface.Components.IPanelComponent> OnPanelHidden;

    /// <summary>
    /// A generic context menu 140 wide, added to the panel whether or not debug mode is on.
    /// </summary>
    protected PopupMenuComponentRenderer _popup;

    /// <summary>
    /// Returns the cached definition and rebuilds it only when none exists or the application
    /// differs. For example, calls with A, then A, then B, then A create three definitions, because
    /// the second A reuses the first and the final A replaces B's. Every definition declares
    /// exactly one input, the string PanelName.
    /// </summary>
    static public ActionDefinition GetCustomDefinition(Melmedex.ACT.Core.CustomApplication.Application application)
    {
      if (_definition == null || _definition.Application != application)
      {
        _definition = new UserInputActionDefinition(Repository.GetOrCreate().FindCategory("UI"), typeof(UserInputAction),
          "UserInput", "UserInput.");
        _definition.Inputs.Add(new InOutDefinition("PanelName", "Panel name.", typeof(string), null));
        _definition.Application = application;
      }
      return _definition;
    }
    public UserInputAction(ActionDefinition definition, int id, string workflow) : base(definition, id, workflow)
    {
    }

    /// <summary>
    /// Keyed by each view's Name. Dictionary.Add throws ArgumentException if two views in one panel
    /// definition share a name.
    /// </summary>
    Dictionary<string, Melmedex.ACT.Core.UI.Views.View> _views = new Dictionary<string, Melmedex.ACT.Core.UI.Views.View>();

    /// <summary>
    /// Set by AttributeHelper, or failing that, created from the panel definition's Class.
    /// </summary>
    public object Controller { get; private set; }
    protected override void InternalExecute()
    {
      // The definition is cast with 'as', so it must be a UserInputActionDefinition, such as one
      // returned by GetCustomDefinition.
      _application = (Definition as UserInputActionDefinition).Application;

      DialogComponentRenderer debugToolsDialog = null;

      if (this._panel == null)
      {
        string panelName = GetInputValue("PanelName") as string;

        // Takes the first panel whose Name equals the input by string equality; a null input
        // matches only a panel whose Name is null.
        var panelDefs = _application.ApplicationDefinition.DataModel.Panels.Where((p) => { return p.Name == panelName; });
        Melmedex.ACT.Core.XmlDataModel.Application.Panel pDefinition = panelDefs.FirstOrDefault();
        // Logging and returning here leaves _panel null, so a later Execute retries the lookup.
        if (pDefinition == null)
        {
          Melmedex.ACT.Core.Messages.Log.WriteError(Melmedex.Core.Locale.Message.Format("Can't find panel '{0}'.", panelName));
          return;
        }


        _panelModel = pDefinition;
        // The panel is created from the definition's Layout but is not shown until views are
        // built.
        _panel = (_application.MainContainer as UIContainer).CreatePanelComponentRenderer(pDefinition.Layout);

        Controller = Melmedex.ACT.Core.Attributes.AttributeHelper.InitializeCallbacksAndController(_application.Extension, pDefinition, this);
                // Used only when AttributeHelper produced no controller and the definition names a
                // class.
                if (Controller == null && !string.IsNullOrWhiteSpace(pDefinition.Class))
                {
                    // Type.GetType needs an assembly-qualified name unless the type is in the
                    // calling assembly or mscorlib; if it resolves to nothing, the panel runs
                    // without a controller.
                    Type t = Type.GetType(pDefinition.Class);
                    if (t != null)
                    {
                        // The controller type needs a public constructor taking the panel
                        // renderer; otherwise Activator throws MissingMethodException.
                        Controller = Activator.CreateInstance(t, _panel);
                        if (Controller == null)
                        {
                            string msg = Melmedex.Core.Locale.Message.Format("Can't create controller '{0}' for application {1}.", pDefinition.Class, pDefinition.Name);
                            Melmedex.ACT.Core.Messages.Log.WriteError(msg);
                            throw new Exception(msg);
                        }

                        // Binds this action's callback fields to methods on the newly created
                        // controller.
                        ACT.Core.Attributes.AttributeHelper.InitializeCallbacks(this, false, Controller, pDefinition.GetType(), null, _application);
                    }
                }
        
        // generic popup
        Melmedex.ACT.Core.XmlDataModel.UI.Component def = new Melmedex.ACT.Core.XmlDataModel.UI.Component() { Name = "GenericContextMenu", ComponentType = "popupMenuComponent" };
        // Added through AddIndependantComponent with the "GenericContextMenu" definition built
        // just above.
        _popup = _panel.AddIndependantComponent(def, true) as PopupMenuComponentRenderer;
        _popup.Width = 140;

        // console dialogs
        if (_application.ApplicationContext.DebugMode)
        {
          // settings dialog
          _settingsDialog = _panel.AddIndependantComponent("dialogComponent", "createEntityDialog", true)
            as DialogComponentRenderer;
          // Private components are skipped by Register, so none of the debug dialogs get "UI."
          // method paths.
          _settingsDialog.IsPrivate = true;

          _settingsDialog.HeightType = ComponentLengthType.FitToContent;
          _settingsDialog.AddCSSProperty("background-color", "#414042");
          _settingsDialog.Title = "Settings";
          _settingsDialog.Width = 200;
          _settingsDialog.SetLayout(Melmedex.ACT.Core.UI.UIFactories.GetLayoutDefinitionByName("OnlyPropertyLayout"));
          _settingsDialog.ShowHeader = true;
          _settingsDialog.CloseWhenClickOutside = true;
          _settingsDialog.Modal = false;
          _settingsDialog.Resizable = false;
          _settingsDialog.Closable = true;
          _settingsDialog.Animation = DialogAnimation.Slide;
          _settingsDialog.Opacity = 0.9;
          // This "Properties" component is the one WorkflowComp_PopupMenuCalled later fills with
          // product settings.
          var value = _settingsDialog.GetComponent<PropertiesComponentRenderer>("Properties");
          value.WidthType = ComponentLengthType.Fixed;
          value.Width = 100;
          value.HeightType = ComponentLengthType.FitToContent;
          value.AddCSSProperty("background-color", "transparent");
          value.LabelColor = "#FFF";
          value.OneLineDisplay = false;

          ConsoleUIPanel consolePanel;
          // CreateDialog<T> returns the dialog and hands back its content component through the
          // out parameter, here a 400 by 400 console.
          DialogComponentRenderer consoleDialog = _panel.CreateDialog<ConsoleUIPanel>(
            "ConsoleDialog",
            "consoleComponent",
            Melmedex.Core.Locale.Message.Format("ACT Console"),
            400,
            400,
            out consolePanel,
            5,
            "DefaultConsoleLayout");

          consoleDialog.IsPrivate = true;

          // The console needs the context and extension before it is used.
          consolePanel.SetContext(_application.ApplicationContext, _application.Extension);

          if (_application.Extension == null)
          {
            // With no extension the console has no extension scope, so it falls back to its
            // default scope.
            consolePanel.SetDefaultScope();
          }

          consoleDialog.Modal = false;
          consoleDialog.Closable = true;
          consoleDialog.Collapsable = true;
          consoleDialog.KeepDimensionAndPosition();

          // Unlike the other dialogs, the log's content component is not captured; only the dialog
          // is kept for the Log button.
          DialogComponentRenderer logDialog = _panel.CreateDialog(
            "LogDialog",
            "logComponent",
            Melmedex.Core.Locale.Message.Format("Log"),

            400,
            400,
            5,
            null);

          logDialog.IsPrivate = true;
          logDialog.Modal = false;
          logDialog.Closable = true;
          logDialog.Collapsable = true;
          logDialog.KeepDimensionAndPosition();

          // workflow
          WorkflowComponentRenderer workflowComp = null;
          DialogComponentRenderer dialogW = this._panel.CreateDialog<WorkflowComponentRenderer>(
            "WorkflowDialog", "workflowComponent", "Workflow", 600, 130, out workflowComp, 0, null);
          dialogW.IsPrivate = true;
          // Right-clicking a product task in the workflow view opens the settings dialog at the
          // click position.
          workflowComp.PopupMenuCalled += WorkflowComp_PopupMenuCalled;
          dialogW.Modal = false;
          dialogW.Closable = true;
          dialogW.Collapsable = true;
          dialogW.KeepDimensionAndPosition();

          // small tools
          ComponentListComponentRenderer smallTools = null;
          // The small bar that holds the Log, Console, Workflow and Reload buttons; it is the only
          // debug dialog shown right away.
          debugToolsDialog = this._panel.CreateDialog<ComponentListComponentRenderer>(
            "DebugTools", "componentListComponent", "Debug Tools", 240, 40, out smallTools, 0, null);
          debugToolsDialog.IsPrivate = true;
          // Places the bar 250 across from the bottom-left anchor.
          debugToolsDialog.SetPosition(250, 0, DialogAlignement.BottomLeft);
          debugToolsDialog.Modal = false;
          debugToolsDialog.Collapsable = true;
          smallTools.Alignment = ACT.Interfaces.UserInterface.Components.ComponentListAlignment.OneLineLeft;
          smallTools.SetOffset(0, 0);
          smallTools.AddCSSProperty("background-color", "#c0ffc0");

          // Log
          ButtonComponentRenderer buttonLog = smallTools.AddComponent<ButtonComponentRenderer>(
            "buttonComponent", "buttonLog", -1);
          buttonLog.SetBasicDatas(Melmedex.Core.Locale.Message.Format("Log"), "images/log.png",
            Melmedex.Core.Locale.Message.Format("Opens Log"));
          buttonLog.SetImageSize(32, 32);
          buttonLog.ButtonClicked += (renderer, args) =>
            {
              // The Log and Console buttons open their dialogs through UICallDelegate, while the
              // Workflow button below calls Show directly.
              this._application.UICallDelegate(() =>
                {
                  logDialog.Show(true);
                });
            };

          // Console
          ButtonComponentRenderer buttonConsole = smallTools.AddComponent<ButtonComponentRenderer>(
            "buttonComponent", "buttonConsole", -1);
          buttonConsole.SetBasicDatas(Melmedex.Core.Locale.Message.Format("Console"), "images/console.png",
            Melmedex.Core.Locale.Message.Format("View ACT Console"));
          buttonConsole.SetImageSize(32, 32);
          buttonConsole.ButtonClicked += (renderer, args) =>
            {
              this._application.UICallDelegate(() =>
                {
                  consoleDialog.Show(true);
                  // Refreshes the console each time it is reopened.
                  consoleDialog.Refresh();
                });
            };

          // Workflow
          ButtonComponentRenderer buttonWorkflow = smallTools.AddComponent<ButtonComponentRenderer>(
            "buttonComponent", "buttonWorklow", -1);
          buttonWorkflow.SetBasicDatas(
            Melmedex.Core.Locale.Message.Format("Workflow"),
            @"images/extensionSettings.png",
            Melmedex.Core.Locale.Message.Format("View application workflow"));
          buttonWorkflow.SetImageSize(32, 32);
          buttonWorkflow.ButtonClicked += (renderer, args) =>
            {
              dialogW.Show(true);
              // Refreshes the workflow view on every open so it shows the current state.
              workflowComp.Refresh();
            };

          // ReloadExtension
          ButtonComponentRenderer buttonReloadExtension = smallTools.AddComponent<ButtonComponentRenderer>(
            "buttonComponent", "buttonReload", -1);
          buttonReloadExtension.SetBasicDatas(Melmedex.Core.Locale.Message.Format("Reload"), "images/reload.png",
            Melmedex.Core.Locale.Message.Format("Reload extensions"));
          buttonReloadExtension.SetImageSize(32, 32);
          buttonReloadExtension.ButtonClicked +=
            (renderer, args) =>
            {
              // Needs a non-null extension; the console setup above allows a null extension, in
              // which case this click does nothing.
              if (this._application.Extension == null) return;
              _application.ApplicationContext.Manager.GetReloadServices().ReloadExtension(this._application.Extension.Definition, true);
            };
        }

        // Views are created after this, so the callback cannot reach them through GetView yet.
        if (OnPanelInitialized != null && OnPanelInitialized.IsValid)
        {
          OnPanelInitialized.Invoke(_panel);
        }

        // The "Title" component is optional; when present and of the header type it gets the
        // application's data model name and icon path.
        StartPageHeaderComponentRenderer hc = _panel.GetComponent("Title") as StartPageHeaderComponentRenderer;
        if (hc != null)
        {
          hc.SetData(_application.ApplicationDefinition.DataModel.Name, _application.ApplicationDefinition.GetIconPath());
        }

        // Each view definition is matched against five known types; a definition of any other type
        // is skipped without a message.
        foreach (var viewDef in pDefinition.Views)
        {
          if (viewDef is Melmedex.ACT.Core.XmlDataModel.Application.FileToolbarView)
          {
            Melmedex.ACT.Core.UI.Views.FileToolbarView view = new Melmedex.ACT.Core.UI.Views.FileToolbarView(_application, viewDef as Melmedex.ACT.Core.XmlDataModel.Application.FileToolbarView, this._panel);
            view.Initialize();
            _views.Add(view.Name, view);
          }
          else if (viewDef is Melmedex.ACT.Core.XmlDataModel.Application.DialogProgressMonitorView)
          {
            Melmedex.ACT.Core.UI.Views.DialogProgressMonitorView view = new Melmedex.ACT.Core.UI.Views.DialogProgressMonitorView(_application, this._panel, viewDef as Melmedex.ACT.Core.XmlDataModel.Application.DialogProgressMonitorView);
            view.Initialize();
            _views.Add(view.Name, view);
          }
          else if (viewDef is Melmedex.ACT.Core.XmlDataModel.Application.DataModelView)
          {
            string dataModelName = (viewDef as Melmedex.ACT.Core.XmlDataModel.Application.DataModelView).DataModel;
            // The 'as' cast gives the view a null data model when the name is unknown or names
            // another instance type.
            var dataModel = _application.GetDataModelByName(dataModelName) as CustomApplication.DataModelInstance;
            Melmedex.ACT.Core.UI.Views.DataModelView view = new Melmedex.ACT.Core.UI.Views.DataModelView(_application, dataModel, viewDef as Melmedex.ACT.Core.XmlDataModel.Application.DataModelView, this._panel);
            view.Initialize();
            _views.Add(view.Name, view);
          }
          else if (viewDef is Melmedex.ACT.Core.XmlDataModel.Application.ActionsView)
          {
            Melmedex.ACT.Core.UI.Views.ActionsView view = new Melmedex.ACT.Core.UI.Views.ActionsView(_application, viewDef as Melmedex.ACT.Core.XmlDataModel.Application.ActionsView, this._panel);
            view.Initialize();
            _views.Add(view.Name, view);
          }
          else if (viewDef is Melmedex.ACT.Core.XmlDataModel.Application.BrowserView)
          {
            Melmedex.ACT.Core.UI.Views.BrowserView view = new Melmedex.ACT.Core.UI.Views.BrowserView(_application, viewDef as Melmedex.ACT.Core.XmlDataModel.Application.BrowserView, this._panel);
            view.Initialize();
            _views.Add(view.Name, view);
          }
        }


        // CurrentPanel is set before ShowPanel, so code reached during showing already sees this
        // action as current.
        _application.CurrentPanel = this;
        _application.MainContainer.ShowPanel(this._panel);

        // Still null outside debug mode, so the debug bar appears only there.
        if (debugToolsDialog != null)
        {
          debugToolsDialog.Show(true);
        }

        // Registration happens after the panel is shown and before OnPanelShown, so that callback
        // can use the "UI." paths.
        Register(this._panel);

        if (OnPanelShown != null && OnPanelShown.IsValid)
        {
          OnPanelShown.Invoke(_panel);
        }
      }
    }

    /// <summary>
    /// Builds dotted paths by recursing through nested panels. A panel "Main" holding "Title"
    /// registers "UI.Main" and then "UI.Main.Title". A private component stops the walk, so nothing
    /// beneath it is registered either.
    /// </summary>
    void Register(ComponentRenderer comp, string prefix="")
    {
      if (comp.IsPrivate) return;
      string path = prefix + comp.Name;
      Helpers.RegisterMethods("UI." + path, comp);
      if (comp is PanelComponentRenderer)
      {
        path = path + ".";
        foreach (ComponentRenderer cr in (comp as PanelComponentRenderer).GetComponents().Values)
        {
          Register(cr, path);
        }
      }
    }

    /// <summary>
    /// Mirrors Register, so the same paths are removed.
    /// </summary>
    void UnRegister(ComponentRenderer comp, string prefix = "")
    {
      if (comp.IsPrivate) return;
      string path = prefix + comp.Name;
      Helpers.UnRegisterMethods("UI." + path, comp);
      if (comp is PanelComponentRenderer)
      {
        path = path + ".";
        foreach (ComponentRenderer cr in (comp as PanelComponentRenderer).GetComponents().Values)
        {
          UnRegister(cr, path);
        }
      }
    }

    /// <summary>
    /// Acts only when the popup's tag is a ProductTask; other tags are ignored.
    /// </summary>
    void WorkflowComp_PopupMenuCalled(object sender, PopupMenuEventArgs e)
    {
      if (e.Tag is ProductTask)
      {
        ProductTask pt = e.Tag as ProductTask;
        string productName = pt.ProductName;
        // creates product settings
        List<Melmedex.ACT.Core.Products.Settings> settings = pt.Settings;
        // Settings are created from the product once and stored on the task, so later popups on
        // the same task show the same edited values.
        if (settings == null)
        {
          Melmedex.ACT.Core.Products.Product product = _application.ProductsFactory.CreateProduct(productName) as Melmedex.ACT.Core.Products.Product;
          settings = product.GetSettings();
          pt.Settings = settings;
        }

        // All settings groups put their properties into one root group, so the dialog lists them
        // together.
        SimRootPropertyGroup props = new SimRootPropertyGroup(_application, null, null);
        foreach (Melmedex.ACT.Core.Products.Settings pset in settings)
        {
          pset.GetAllProperties(props);
        }

        PropertiesComponentRenderer body = this._settingsDialog.GetComponent<PropertiesComponentRenderer>("Properties");
        body.SetProperties(props.Properties);
        // Refresh is needed after SetProperties for the new list to be displayed.
        _settingsDialog.GetComponent("Properties").Refresh();
        // Anchors the dialog's bottom-left corner at the click position from the event.
        _settingsDialog.SetPosition(e.X, e.Y, DialogAlignement.BottomLeft);
        _settingsDialog.Show(true);
      }
    }
    #region IPanel Members

    public Melmedex.ACT.Interfaces.UserInterface.IContainer Container
    {
      get { return this._panel.Container; }
    }

    public string Layout
    {
      get { return this._panel.Layout; }
    }

    public Melmedex.ACT.Interfaces.UserInterface.IComponentRenderer GetComponent(string name)
    {
      return this._panel.GetComponent(name);
    }

    public Melmedex.ACT.Interfaces.UserInterface.IComponentRenderer GetComponent(IEnumerable<string> path)
    {
      return this._panel.GetComponent(path);
    }

    /// <summary>
    /// Throws KeyNotFoundException for a name no view was built with.
    /// </summary>
    public Melmedex.ACT.Core.UI.Views.View GetView(string name)
    {
      return _views[name];
    }

    #endregion
    /// <summary>
    /// Removes the "UI." paths that InternalExecute registered; it needs _panel to have been built.
    /// </summary>
    public void CleanUp()
    {
      UnRegister(_panel);
    }

    /// <summary>
    /// Runs InternalExecute directly with no extra steps.
    /// </summary>
    public override void Execute()
    {
      this.InternalExecute();
    }
  }
}
