/*
 * Builds the application's start page. StartPageUIPanel sets a three-part layout in its
 * constructor: a header, a right-aligned strip of small platform buttons, and a centered list of
 * large buttons. Initialize then fills these parts and wires click handlers that open other panels
 * or run launchers through the application API's UI call delegate. Some buttons are added only
 * when the manager returns the services they need. The app builder and debugger buttons are shown
 * or hidden again each time the panel is about to be shown.
 */
namespace Melmedex.ACT.Core.UI.Panels
{
    using System;
    using System.Diagnostics;
    using Melmedex.ACT.Core.ConnectionServices;
    using Melmedex.ACT.Core;
    using Melmedex.ACT.Core.Application;
    using Melmedex.ACT.Core.UI;
    using Melmedex.ACT.Core.UI.HTMLRenderer;
    using Melmedex.ACT.Core.XmlDataModel;
    using Melmedex.ACT.Core.XmlDataModel.UI;
    using Melmedex.ACT.Interfaces.UserInterface;
    using Melmedex.ACT.Interfaces.UserInterface.Components;
    using Melmedex.Utilities;
    using Melmedex.Core;
    using Melmedex.Core.Locale;

    /// <summary>
    /// Stacks its three components by attachment: Header on top, Buttons attached below Header, and
    /// List attached below Buttons.
    /// </summary>
    public class StartPageLayout : Layout
    {
        /// <summary>
        /// Header fits its content in height and spans the full width.
        /// </summary>
        [UILayoutComponent(Name = "Header",
            BottomAttachment = "Buttons",
            WidthType = ComponentLengthType.Percentage,
            WidthValue = 100f,
            HeightType = ComponentLengthType.FitToContent,
            HeightValue = 100f)]
        public StartPageHeaderComponentRenderer Header { get; set; }

        /// <summary>
        /// Holds the small platform buttons, with a 10-unit offset between its bottom and the List
        /// below.
        /// </summary>
        [UILayoutComponent(Name = "Buttons",
            TopAttachment = "Header",
            BottomAttachment = "List",
            BottomOffset = 10,
            WidthType = ComponentLengthType.Percentage,
            WidthValue = 100f,
            HeightType = ComponentLengthType.FitToContent)]
        public ComponentListComponentRenderer Buttons { get; set; }

        /// <summary>
        /// Holds the large action buttons and sizes its height as a percentage rather than to its
        /// content.
        /// </summary>
        [UILayoutComponent(Name = "List",
            TopAttachment = "Buttons",
            WidthType = ComponentLengthType.Percentage,
            WidthValue = 100f,
            HeightType = ComponentLengthType.Percentage,
            HeightValue = 100f)]
        public ComponentListComponentRenderer List { get; set; }
    }

    [UIComponent()]
    public class StartPageUIPanel : PanelComponentRenderer
    {
        /// <summary>
        /// Taken from the container's renderer, which must be a UIRenderer or the cast in the
        /// constructor throws.
        /// </summary>
        private readonly ApplicationContext _context;

        /// <summary>
        /// Created once per Initialize and reused by every click on the wizard button.
        /// </summary>
        public WizardStartPageUIPanel WizardStartPageUIPanel { get; private set; }

        public StartPageUIPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component)
        {
            _context = ((UIRenderer)container.Renderer).ApplicationContext;
            // Set here so that LayoutObject is already a StartPageLayout when Initialize casts it.
            SetLayout(new StartPageLayout());
        }

        public override void Initialize()
        {
            base.Initialize();

            var layout = (StartPageLayout)LayoutObject;

            // The wizard panel records this panel as its previous panel.
            WizardStartPageUIPanel = _container.CreatePanelComponentRenderer<WizardStartPageUIPanel>("DefaultWizardPageLayout");
            WizardStartPageUIPanel.SetPreviousPanel(this);
            AddCSSProperty("background-color", "#E5E5E5");

            var header = layout.Header;
            header.SetData(Message.Format("ACT Home"), "images/configurer.png");

            // Despite its name, this variable holds the List component for the large centered
            // buttons; the small buttons go into layout.Buttons further down.
            var buttons = layout.List;
            buttons.SetOffset(25, 25);
            buttons.Alignment = ComponentListAlignment.Center;
            buttons.SetWidth(90f);

            var wizardButton = buttons.AddComponent<ButtonComponentRenderer>("buttonWizard");
            wizardButton.SetBasicDatas(Message.Format("Launch Wizards"), "images/wizard.png", Message.Format("Execute wizards"));
            wizardButton.SetSize(200, 200);
            wizardButton.SetImageSize(64, 64);
            wizardButton.SetCaptionFontSize(16);
            wizardButton.ButtonClicked += delegate { Container.ShowPanel(WizardStartPageUIPanel); };

            Manager mgr = ((UIRenderer)Container.Renderer).ApplicationContext.Manager;
            // The extension manager button is added only when all three services are non-null.
            // Unlike the wizard panel, a new ExtensionManagerUIPanel is created on every click.
            if (mgr.GetLoadServices() != null && mgr.GetInstallServices() != null && mgr.GetBuildServices() != null)
            {
                var extManagerButton = buttons.AddComponent<ButtonComponentRenderer>("buttonExtManager");
                extManagerButton.SetBasicDatas(Message.Format("Manage Extensions"), "images/extensions.png", Message.Format("Manage your extensions"));
                extManagerButton.SetSize(200, 200);
                extManagerButton.SetImageSize(64, 64);
                extManagerButton.SetCaptionFontSize(16);
                extManagerButton.ButtonClicked += delegate
                {
                    var newPanel = _container.CreatePanelComponentRenderer<ExtensionManagerUIPanel>("DefaultExtensionsManagerLayout");
                    newPanel.SetPreviousPanel(this);
                    Container.ShowPanel(newPanel);
                };
            }

            var platformButtons = layout.Buttons;
            platformButtons.Alignment = ComponentListAlignment.Right;
            platformButtons.SetOffset(5, 5);

            var logButton = platformButtons.AddComponent<ButtonComponentRenderer>("buttonLog");
            logButton.SetBasicDatas(Message.Format("Log"), "images/log.png", Message.Format("Opens Log"));
            logButton.SetImageSize(32, 32);
            // Each platform button runs its launcher through UICallDelegate rather than calling it
            // directly from the click handler.
            logButton.ButtonClicked += delegate { _context.ApplicationAPI.UICallDelegate(() => UILauncher.OpenLog(Container.Renderer)); };

            var consoleButton = platformButtons.AddComponent<ButtonComponentRenderer>("buttonConsole");
            consoleButton.SetBasicDatas(Message.Format("ACT Console"), "images/console.png", Message.Format("View ACT Console"));
            consoleButton.SetImageSize(32, 32);
            consoleButton.ButtonClicked += delegate { _context.ApplicationAPI.UICallDelegate(() => UILauncher.OpenConsole(Container.Renderer, _context)); };

            var debuggerButton = platformButtons.AddComponent<ButtonComponentRenderer>("buttonDebugger");
            debuggerButton.SetBasicDatas(Message.Format("ACT Debugger (Beta)"), "images/DebugTool-48x48.png", Message.Format("View ACT Debugger"));
            debuggerButton.SetImageSize(32, 32);
            debuggerButton.ButtonClicked += delegate { _context.ApplicationAPI.UICallDelegate(() => UILauncher.OpenDebugger(Container.Renderer, _context)); };

            var ideButton = platformButtons.AddComponent<ButtonComponentRenderer>("buttonIDE");
            ideButton.SetBasicDatas(Message.Format("Open App Builder (Beta)"), "images/appbuilder.png", "");
            ideButton.SetImageSize(32, 32);
            // The app builder button's handler has no tooltip text, so an empty string is passed
            // to SetBasicDatas above.
            ideButton.ButtonClicked += delegate
            {
                _context.ApplicationAPI.UICallDelegate(() =>
                {
                    // If the client service is already connected, the click does nothing.
                    // Otherwise, when the connection port is open, it tries to connect to the URI
                    // read from it. A closed port, or any exception from GetURI or
                    // ConnectToServer, falls back to launching the app builder.
                    var appBuilderClientService = _context.GetOrCreateClientService();
                    if (appBuilderClientService.IsConnected) return;
                    if (AppBuilderConnectionPort.IsOpen())
                    {
                        try
                        {
                            var uri = AppBuilderConnectionPort.GetURI();
                            appBuilderClientService.ConnectToServer(uri);
                        }
                        catch (Exception)
                        {
                            // The file is outdated or does not contain a valid value
                            UILauncher.OpenAppBuilder(_context);
                        }
                    }
                    else
                    {
                        UILauncher.OpenAppBuilder(_context);
                    }
                });
            };

            // Both services are fetched once here and captured by the handler. The reload button
            // exists only when both are present and the debug service reports debug mode, and the
            // handler passes the ReloadExtensions method to UICallDelegate.
            IReloadExtensions reloadServices = _context.Manager.GetReloadServices();
            IIsInDebug debugService = _context.Manager.GetDebugServices();
            if (reloadServices != null && debugService != null && debugService.IsInDebug())
            {
                var reloadButton = platformButtons.AddComponent<ButtonComponentRenderer>("buttonReload");
                reloadButton.SetBasicDatas(Message.Format("Reload"), "images/ReloadExtension-48x48.png", Message.Format("Reload the current extension"));
                reloadButton.SetImageSize(32, 32);
                reloadButton.ButtonClicked += delegate { _context.ApplicationAPI.UICallDelegate(reloadServices.ReloadExtensions); };
            }

            // The IDE button starts hidden unless the build is in beta, the platform is not Unix,
            // and the license check passes. The debugger button is not hidden at this point.
            if (!(_context.ApplicationAPI.IsInBeta() && Environment.OSVersion.Platform != PlatformID.Unix && _context.ApplicationAPI.CheckLicense()))
            {
                ideButton.Hide();
            }

            // Runs before each showing and reads beta status and the license again, so visibility
            // follows their current values. Only those two values decide here; the platform is not
            // tested. For example, beta with a valid license shows both buttons, while any other
            // combination hides both.
            PrepareShow += delegate
            {
                var appAPI = _context.ApplicationAPI;
                bool inBeta = appAPI.IsInBeta();
                bool isValidLicense = appAPI.CheckLicense();

                if (inBeta && isValidLicense)
                {
                    ideButton.Show(true);
                    debuggerButton.Show(true);
                }
                else
                {
                    ideButton.Hide();
                    debuggerButton.Hide();
                }
            };
        }
    }
}
