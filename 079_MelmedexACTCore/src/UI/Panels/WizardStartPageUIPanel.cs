/*
 * Builds a start page that lists every startable wizard and application definition and lets the
 * user launch one. Initialize creates a shared About dialog, fills the left and right button bars,
 * points the search bar at the list and fills the list; each list entry raises WizardStarted or
 * shows the About dialog. SetPreviousPanel then chooses between the back button and the tool
 * buttons, so it needs Initialize to have run first. The Log and Console dialogs are tracked in
 * fields that a PrepareHide handler clears, so a second click opens nothing while one is still
 * open.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Core.XmlDataModel.UI;

using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels.Console;

using Melmedex.ACT.Core.Utilities;

using Melmedex.Core.Locale;

namespace Melmedex.ACT.Core.UI.Panels
{
    [UIComponent]
    public class WizardStartPageUIPanel : PanelComponentRenderer
    {
        /// <summary>
        /// Taken from the container's renderer in the constructor; it supplies the managers, the
        /// application API and the name used throughout the page.
        /// </summary>
        private readonly ApplicationContext _context;

        /// <summary>
        /// Created once in Initialize; every list entry gets _aboutComponent, and an entry's About
        /// button shows this same dialog.
        /// </summary>
        private DialogComponentRenderer _aboutDialog;
        private AboutWizardComponentRenderer _aboutComponent;

        /// <summary>
        /// Null when this page has no page to go back to; the back button shows this panel.
        /// </summary>
        private PanelComponentRenderer _previousPanel;

        private ComponentListComponentRenderer _leftButtons;
        private ComponentListComponentRenderer _rightButtons;

        /// <summary>
        /// Non-null only while the dialog is open; the PrepareHide handler resets it to null, which
        /// lets a later click open a new dialog.
        /// </summary>
        private UIContainer _consoleContainer;
        private UIContainer _logContainer;

        private ConsoleUIPanel _consolePanel;
        private PanelComponentRenderer _logPanel;

        /// <summary>
        /// The sender is WizardsManager for a wizard definition and ApplicationsManager for any
        /// other definition.
        /// </summary>
        public event ApplicationSelectedEventHandler WizardStarted;

        /// <summary>
        /// Raised with null event args after the back button has shown the previous panel.
        /// </summary>
        public event EventHandler WizardStartPageExited;
        #region public methods

        public WizardStartPageUIPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component)
        {
            // Assumes the container's renderer is a UIRenderer; any other renderer makes this cast
            // throw.
            _context = ((UIRenderer)container.Renderer).ApplicationContext;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Must come before UpdateListWizards, which hands _aboutComponent to each entry; in
            // the other order every entry would get null.
            CreateAboutDialog();

            this.AddCSSProperty("background-color", "#E5E5E5");

            var listComp = this.GetComponent<ComponentListComponentRenderer>("List");

            _leftButtons = this.GetComponent<ComponentListComponentRenderer>("LeftButtons");
            CreateLeftButton(_leftButtons);
            // Starts hidden; SetPreviousPanel decides later which button bar is visible.
            _leftButtons.Hide();

            _rightButtons = this.GetComponent<ComponentListComponentRenderer>("RightButtons");
            CreateRightButton(_rightButtons);

            var searchBarBar = this.GetComponent<SearchBarBarComponentRenderer>("Search");
            // Targets the component named List, the same list filled at the end of this method.
            searchBarBar.SetTargetListComponentName("List", "keywords");

            var header = this.GetComponent<StartPageHeaderComponentRenderer>("Header");
            header.SetData(Message.Format("Wizards"), "images/wizard.png");

            listComp.SetOffset(25f, 25f);
            listComp.Alignment = ComponentListAlignment.Left;
            listComp.SetWidth(90f, ComponentLengthType.Percentage);

            // Fills the list now; UpdateExtensionList repeats this later.
            UpdateListWizards(listComp);
        }

        private void CreateLeftButton(ComponentListComponentRenderer buttons)
        {
            buttons.Alignment = ComponentListAlignment.Left;

            // The back button's handler reads _previousPanel when clicked, not when it is created.
            var buttonBack = buttons.AddComponent<ButtonComponentRenderer>("buttonComponent", "buttonBack");
            buttonBack.SetBasicDatas("", "images/back_gray.png", Message.Format("Return to ACT Start Page"));
            buttonBack.ButtonClicked += (renderer, args) =>
            {
                Container.ShowPanel(_previousPanel);
                WizardStartPageExited?.Invoke(this, null);
            };
        }

        private void CreateRightButton(ComponentListComponentRenderer buttons)
        {
            buttons.Alignment = ComponentListAlignment.Right;

            // Log and Console both open dialog containers, so neither button exists unless the
            // renderer supports dialogs.
            if(((UIRenderer)Container.Renderer).IsDialogSupported)
            {
                var buttonLog = buttons.AddComponent<ButtonComponentRenderer>("buttonComponent", "buttonLog");
                buttonLog.SetBasicDatas(Message.Format("Log"), "images/log.png", Message.Format("Opens Log"));
                buttonLog.SetImageSize(32, 32);
                buttonLog.ButtonClicked += (renderer, args) =>
                {
                    _context.ApplicationAPI.UICallDelegate(() =>
                    {
                        // A dialog is already open, so nothing new is created.
                        if(_logContainer != null)
                        {
                            return;
                        }
                        // The result is stored before the panel is created, so the guard above
                        // sees it on the next click.
                        var panelComponentRenderer = (Container.Renderer as UIRenderer).CreateDialogContainer("Log", -1, -1, 600, 600) as UIContainer;
                        _logContainer = panelComponentRenderer;
                        _logPanel = _logContainer.CreatePanelComponentRenderer("DefaultLogLayout");
                        _logContainer.Initialize();
                        _logContainer.Caption = Message.Format("Extensions Log File");
                        _logContainer.ShowPanel(_logPanel);

                        (_logContainer.CurrentPanel as PanelComponentRenderer).PrepareHide += (sender, eventArgs) =>
                        {
                            // Clearing the field on hide lets the next Log click build a new
                            // dialog.
                            _logContainer = null;
                        };
                    });
                };

                var buttonConsole = buttons.AddComponent<ButtonComponentRenderer>("buttonComponent", "buttonConsole");
                buttonConsole.SetBasicDatas(Message.Format("Console"), "images/console.png", Message.Format("View ACT Console"));
                buttonConsole.SetImageSize(32, 32);
                buttonConsole.ButtonClicked += (renderer, args) =>
                {
                    _context.ApplicationAPI.UICallDelegate(() =>
                    {
                        if (_consoleContainer != null)
                        {
                            return;
                        }
                        var panelComponentRenderer = (Container.Renderer as UIRenderer).CreateDialogContainer("ACTConsole", -1, -1, 600, 600) as UIContainer;
                        _consoleContainer = panelComponentRenderer;

                        // The console panel gets its context and default scope before the
                        // container is initialized and shown.
                        _consolePanel = _consoleContainer.CreatePanelComponentRenderer<ConsoleUIPanel>("DefaultConsoleLayout", true);
                        _consolePanel.SetContext(_context, null);
                        _consolePanel.SetDefaultScope();
                        _consoleContainer.Initialize();

                        // The application name is joined to the text before it is passed to
                        // Message.Format.
                        _consoleContainer.Caption = Message.Format("ACT Console - " + _context.Name);
                        _consoleContainer.ShowPanel(_consolePanel);

                        (_consoleContainer.CurrentPanel as PanelComponentRenderer).PrepareHide += (sender, eventArgs) =>
                        {
                            _consoleContainer = null;
                        };
                    });
                };
            }

            var reloadServices = _context.Manager.GetReloadServices();
            var debugServices = _context.Manager.GetDebugServices();
            // Reload is offered only when both services exist and the debug service reports debug
            // mode.
            if(reloadServices != null && debugServices != null && debugServices.IsInDebug())
            {
                var buttonReload = buttons.AddComponent<ButtonComponentRenderer>("buttonComponent", "buttonReload");
                buttonReload.SetBasicDatas(Message.Format("Reload"), "images/ReloadExtension-48x48.png", Message.Format("Reload the current extension"));
                buttonReload.SetImageSize(32, 32);
                // reloadServices is captured here and used each time the button is clicked.
                buttonReload.ButtonClicked += (renderer, args)=> _context.ApplicationAPI.UICallDelegate(reloadServices.ReloadExtensions);
            }
        }

        private void CreateAboutDialog()
        {
            // Also returns the dialog's inner component through _aboutComponent, which every list
            // entry receives.
            _aboutDialog = this.CreateDialog<AboutWizardComponentRenderer>("AboutDialog", "aboutWizardComponent", Message.Format("About"), 800, 800, out _aboutComponent);

            _aboutDialog.Closable = true;
            _aboutDialog.Icon = "images/info.png";
        }

        private void UpdateListWizards(ComponentListComponentRenderer listComp)
        {
            // Clearing first makes repeat calls replace the entries instead of appending
            // duplicates.
            listComp.ClearComponents();

            // Union drops definitions that are equal under the default comparer, so a definition
            // found in both managers is listed once.
            var defs = _context.WizardsManager.WizardDefinitions.Cast<IApplicationDefinition>().Union(_context.ApplicationsManager.ApplicationDefinitions);

            // Sorted by caption, so wizards and applications appear mixed in one alphabetical
            // list.
            var defsSorted = defs.OrderBy(w => w.BaseDataModel.Caption);

            foreach(var wizard in defsSorted)
            {
                // A definition with no CanStart callback, or one that is not valid, is always
                // listed.
                if(wizard.GetCanStart() != null && wizard.GetCanStart().IsValid)
                {
                    try
                    {
                        // The callback gets the definition's name; false hides the entry.
                        if (!(wizard.GetCanStart().Invoke(wizard.BaseDataModel.Name)))
                        {
                            continue;
                        }
                    }
                    catch(Exception exc)
                    {
                        // A throwing callback is logged and the definition is left out, so one
                        // faulty definition does not stop the rest of the list.
                        Log.WriteError(Message.Format("Error on callback CanStart on wizard {0}.", wizard.BaseDataModel.Name), exc, LogMessageVisibility.Always);
                        continue;
                    }
                }


                listComp.AddComponent(CreateWizardDefinitionComponent(wizard));
            }
        }

        public void UpdateExtensionList()
        {
            // Looks the list up by name again instead of keeping a reference from Initialize.
            var mainlist = this.GetComponent<ComponentListComponentRenderer>("List");
            UpdateListWizards(mainlist);
            // Refresh runs after the entries are rebuilt so the new entries are displayed.
            mainlist.Refresh();
        }

        private string CreateWizardDefinitionComponentName(IApplicationDefinition wizard)
        {
            // Adding the serialized extension identifier keeps the component names of two
            // definitions with the same name apart when they come from different extensions.
            var allNameParts = new List<string>(new[] {"WizardDefinitionComponent", wizard.BaseDataModel.Name, wizard.Extension.Identifier.Serialize()});
            return allNameParts.Join("_");
        }

        private WizardDefinitionComponentRenderer CreateWizardDefinitionComponent(IApplicationDefinition wizard)
        {
            string name = CreateWizardDefinitionComponentName(wizard);
            Component component = new Component()
            {
                Name = name,
                ComponentType = "wizardDefinitionComponent",
                WidthType = ComponentLengthType.FitToContent,
                HeightType = ComponentLengthType.FitToContent
            };

            // Created with this panel as parent and no layout definition; the cast assumes the
            // renderer returns a WizardDefinitionComponentRenderer for this component type.
            WizardDefinitionComponentRenderer wdc = (WizardDefinitionComponentRenderer)((UIRenderer)_container.Renderer).CreateComponentRenderer(_container, this, null, component);
            wdc.SetWizardDefinition(wizard);
            wdc.SetAboutComponent(_aboutComponent);

            wdc.ButtonClicked += (buttSender, args) =>
            {
                // Starting does nothing unless some handler is subscribed to WizardStarted.
                if (args.ButtonName == WizardDefinitionComponentRenderer.EntryStartWizardName)
                {
                    if (WizardStarted != null)
                    {
                        // The definition is read back from the clicked entry rather than from the
                        // captured wizard variable.
                        IApplicationDefinition def = (buttSender as WizardDefinitionComponentRenderer).WizardDefinition;

                        // Wizard definitions are reported as coming from WizardsManager; every
                        // other definition is reported as coming from ApplicationsManager.
                        if (def is Wizards.WizardDefinition)
                        {
                            WizardStarted?.Invoke(_context.WizardsManager, new IApplicationDefinitionEventArgs { ApplicationDefinition = def });
                        }
                        else
                        {
                            WizardStarted?.Invoke(_context.ApplicationsManager, new IApplicationDefinitionEventArgs { ApplicationDefinition = def });
                        }
                        return;
                    }
                }
                else if (args.ButtonName == WizardDefinitionComponentRenderer.EntryAboutName)
                {
                    // Only shows the shared dialog; the entry already passed its data to
                    // _aboutComponent.
                    _aboutDialog.Show();
                }
            };
            
            return wdc;
        }
        public void SetPreviousPanel(PanelComponentRenderer previousPanel)
        {
            // The two button bars were created in Initialize, so calling this method earlier would
            // dereference null fields.
            _previousPanel = previousPanel;

            // Null marks this page as a first page: the tool buttons are shown and the back button
            // is hidden; otherwise only the back button is shown.
            if(_previousPanel == null)
            {
                _rightButtons.Show();
                _leftButtons.Hide();
            }
            else
            {
                _rightButtons.Hide();
                _leftButtons.Show();
            }
        }
        #endregion
    }
}
