/*
 * Builds the extension manager page: a grid of one tile per visible extension followed by an
 * install tile, plus header, search bar, back, settings, install and store buttons. Initialize
 * creates the about and build dialogs first, then hands them to every tile, so a tile's About or
 * Build button opens a shared dialog. Installing a .wbex file, uninstalling from a tile, or acting
 * in the extension folder dialog all call UpdateExtensionComponentList. That method compares a
 * fresh query against the cached _extensionsList and adds or removes only the tiles that changed.
 * SetPreviousPanel controls whether the back button is shown and where it leads.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interop;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Melmedex.Utilities;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.Core;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.Core.Locale;

namespace Melmedex.ACT.Core.UI.Panels
{
    /// <summary>
    /// Panel renderer for the extension manager; the tile list and the extension set it shows are
    /// kept in step through _extensionsList.
    /// </summary>
    internal class ExtensionManagerUIPanel : PanelComponentRenderer
    {
        /// <summary>
        /// Fixed name of the install tile, used to find it and remove it from the list before tiles
        /// change and to add it back afterwards.
        /// </summary>
        private const string _installComponentName = "installExtension";
        /// <summary>
        /// Application context taken from the container's renderer; gives access to the extension
        /// manager and the install services.
        /// </summary>
        private readonly ApplicationContext _context;

        private DialogComponentRenderer _aboutDialog;
        private AboutExtensionComponentRenderer _aboutComponent;

        /// <summary>
        /// Panel the back button returns to; null until SetPreviousPanel is given one.
        /// </summary>
        private PanelComponentRenderer _previousPanel;

        private DialogComponentRenderer _buildDialog;
        private BuildBinaryExtensionComponentRenderer _buildComponent;

        private ButtonComponentRenderer _backButton;

        /// <summary>
        /// Extensions currently shown as tiles, in display order; the diff base for
        /// UpdateExtensionComponentList.
        /// </summary>
        private List<IExtensionDefinition> _extensionsList;

        public ExtensionManagerUIPanel(
            UIContainer container,
            PanelComponentRenderer parent,
            LayoutDefinition layoutDefinition,
            XmlDataModel.UI.ComponentDefinition definition,
            XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // The container's renderer is assumed to be a UIRenderer; any other renderer type
            // makes this cast throw.
            _context = ((UIRenderer)Container.Renderer).ApplicationContext;
        }

        public override void Initialize()
        {
            base.Initialize();

            // These dialogs must exist before the tiles are built, because each tile receives
            // _aboutComponent and _buildComponent.
            CreateAboutDialog();
            CreateBuildScriptedExtensionDialog();

            AddCSSProperty("background-color", "#E5E5E5", "");

            var extensionsListComponent = GetComponent<ComponentListComponentRenderer>("List");
            var rightButtons = GetComponent<ComponentListComponentRenderer>("RightButtons");
            rightButtons.Alignment = ComponentListAlignment.Right;
            var leftButtons = GetComponent<ComponentListComponentRenderer>("LeftButtons");
            leftButtons.Alignment = ComponentListAlignment.Left;

            //Create extension manager buttons
            _backButton = leftButtons.AddComponent<ButtonComponentRenderer>("buttonBack");
            // Starts hidden and becomes visible only once SetPreviousPanel gets a non-null panel.
            _backButton.SetBasicDatas("", "images/back_gray.png", Message.Format("Return to ACT Start Page"));
            _backButton.ButtonClicked += (renderer, args) =>
            {
                Container.ShowPanel(_previousPanel);
            };
            _backButton.Hide();

            var extFolderButtonComponentRenderer = rightButtons.AddComponent<ButtonComponentRenderer>("buttonAddExtFolder");
            extFolderButtonComponentRenderer.SetBasicDatas("", "images/extensionSettings.png", Message.Format("Manage your settings"));

            var btnFolderOpenButtonComponentRenderer = rightButtons.AddComponent<ButtonComponentRenderer>("buttonExtInstall");
            btnFolderOpenButtonComponentRenderer.SetBasicDatas("", "images/plus.png", Message.Format("Install new extension"));
            var extensionFolderDialog = CreateExtensionFolderDialog(480,
                                                                    300);

            extFolderButtonComponentRenderer.ButtonClicked +=
                (renderer, args) =>
                {
                    // Used is true while the folder dialog is open (see the OnShow/OnHide
                    // handlers), so a second click does nothing.
                    if (extFolderButtonComponentRenderer.Used)
                    {
                        return;
                    }
                    var componentArgs = args;
                    // Places the dialog's top-left corner at the button's bottom-right corner; a
                    // button at X=100, Y=10 sized 24×24 gives (124, 34).
                    int xDialog = componentArgs.X + componentArgs.Width;
                    int yDialog = componentArgs.Y + componentArgs.Height;
                    extensionFolderDialog.SetPosition(xDialog, yDialog, DialogAlignement.TopLeft);
                    extensionFolderDialog.Show(true);
                }; 

            extensionFolderDialog.OnShow += (sender, args) =>
            {
                extFolderButtonComponentRenderer.Used = true;
            };

            extensionFolderDialog.OnHide += (sender, args) =>
            {
                extFolderButtonComponentRenderer.Used = false;
            };

            var searchBar = GetComponent<SearchBarBarComponentRenderer>("Search");
            // Search filters the "List" component's children by their "keywords" data.
            searchBar.SetTargetListComponentName("List", "keywords");
            searchBar.HtmlHelp = Message.Format(
                @"<p class=""help"">You can search for an extension by typing its name, or one of its objects. For example, if an extension contains a wizard
                named ""SecretWizard,"" you can find this extension by typing ""SecretWizard"". You can also filter by wizard by typing ""wizard:SecretWizard"".<br/>
                The search is case insensitive.
                </p>");


            var header = GetComponent<StartPageHeaderComponentRenderer>("Header");
            header.SetData(Message.Format("Extension Manager"), "images/extensions.png");
            extensionsListComponent.SetOffset(25f, 25f);
            extensionsListComponent.Alignment = ComponentListAlignment.Center;
            extensionsListComponent.SetWidth(90f, ComponentLengthType.Percentage); // 90% of the panel
            extensionsListComponent.MaxColumnCount = 8;

            // Materialised so later updates can diff against a fixed snapshot instead of
            // re-running the lazy query.
            _extensionsList = GetExtensions().ToList();

            foreach (IExtensionDefinition ext in _extensionsList)
            {
                extensionsListComponent.AddComponent(CreateExtensionManagerComponent(ext));
            }

            // Added after the loop so the install tile sits after every extension tile.
            extensionsListComponent.AddComponent(CreateInstallComponent());

            {
                ButtonsComponentRenderer storeButton = GetComponent<ButtonsComponentRenderer>("StoreButton");
                storeButton.AddButton("Store", "MELMEDEX App Store", ButtonPositionType.Right, true, true);

                storeButton.ButtonClicked += (sender, args) =>
                {
                    // Clicks from any other button in this button group are ignored.
                    if (args.ButtonName != "Store")
                    {
                        return;
                    }

                    var uiRenderer = (UIRenderer)_container.Renderer;
                    // The browser launch is handed to the renderer's UICallDelegate instead of
                    // running inline in the click handler.
                    uiRenderer.UICallDelegate(() =>
                        {
                            Process.Start("https://appstore.example/shop/extensions");
                        }
                    );
                };

                btnFolderOpenButtonComponentRenderer.ButtonClicked +=
                    (renderer, args) => { ShowWbexOpen(); };
            } //kill the variable storeButton

        }

        /// <summary>
        /// Builds the shared 800×600 closable About dialog; _aboutComponent is filled through the
        /// out parameter.
        /// </summary>
        private void CreateAboutDialog()
        {
            _aboutDialog = CreateDialog<AboutExtensionComponentRenderer>("AboutDialog", "aboutExtensionComponent", Message.Format("About"),
                800,
                600, out _aboutComponent, 10, null);
            _aboutDialog.Closable = true;
            _aboutDialog.Icon = "images/info.png";
        }

        /// <summary>
        /// Builds the shared 700×400 build dialog; it has no Closable setting, so it is closed
        /// through the component's CloseClicked event instead.
        /// </summary>
        private void CreateBuildScriptedExtensionDialog()
        {
            _buildDialog = CreateDialog<BuildBinaryExtensionComponentRenderer>("buildBinaryExtension", "buildBinaryExtensionComponent", Message.Format("Build binary extension"),
                700,
                400, out _buildComponent, 10, null);
            _buildDialog.Icon = "images/buildbinaryextension.png";
            _buildComponent.CloseClicked += (sender, args) =>
            {
                _buildDialog.Hide();
            };
        }

        /// <summary>
        /// Tile names come from the serialized identifier, so a tile created here can later be
        /// found and removed by the same name.
        /// </summary>
        private string CreateExtensionManagerComponentName(IExtensionDefinition extension)
        {
            return extension.Identifier.Serialize();
        }

        /// <summary>
        /// Creates one tile through the renderer's component factory, wires it to the shared
        /// dialogs and routes its button clicks.
        /// </summary>
        private ExtensionManagerComponentRenderer CreateExtensionManagerComponent(IExtensionDefinition extension)
        {
            string nameComponent = CreateExtensionManagerComponentName(extension);
            var component = new XmlDataModel.UI.Component
            {
                Name = nameComponent,
                ComponentType = "extensionManagerComponent",
                WidthType = ComponentLengthType.FitToContent,
                HeightType = ComponentLengthType.FitToContent
            };

            var ret = (ExtensionManagerComponentRenderer)((UIRenderer)_container.Renderer).CreateComponentRenderer(_container, this, null, component);

            ret.SetExtension(extension);
            ret.SetAboutAndBuildComponents(_aboutComponent, _buildComponent);

            ret.ButtonClicked += (buttSender, args) =>
            {
                // After an uninstall the list is rebuilt so the tile disappears; About and Build
                // only show the shared dialogs, which the tile has already filled.
                if (args.ButtonName == ExtensionManagerComponentRenderer.EntryUninstallName)
                {
                    UpdateExtensionComponentList();
                }
                else if (args.ButtonName == ExtensionManagerComponentRenderer.EntryAboutName)
                {
                    _aboutDialog.Show();
                }
                else if (args.ButtonName == ExtensionManagerComponentRenderer.EntryBuildName)
                {
                    _buildDialog.Show();
                }
            };

            return ret;
        }

        /// <summary>
        /// Creates the trailing "Install" tile; clicking it opens the same file picker as the plus
        /// button.
        /// </summary>
        private ExtensionManagerInstallComponentRenderer CreateInstallComponent()
        {
            var component = new XmlDataModel.UI.Component
            {
                Name = _installComponentName,
                ComponentType = "extensionManagerInstallComponent",
                WidthType = ComponentLengthType.FitToContent,
                HeightType = ComponentLengthType.FitToContent
            };

            var ret = (ExtensionManagerInstallComponentRenderer)((UIRenderer)_container.Renderer).CreateComponentRenderer(_container, this, null, component);

            ret.ButtonClicked += (buttSender, args) =>
            {
                ShowWbexOpen();
            };

            ret.Text = Message.Format("Install");
            return ret;
        }

        /// <summary>
        /// Returns a lazy query of the extensions to show, leaving out masked ones.
        /// </summary>
        private IEnumerable<IExtensionDefinition> GetExtensions()
        {
            IEnumerable<IExtensionDefinition> extensions =
                ExtensionHelper.ExtensionDefinitions(_context.Manager.ExtensionManager)
                    .Where(definition => !definition.Masked);

            // if the manager is actually a context, hide the extensions that are not in this context
            var manager = _context.Manager as IExtensionValidContext;
            // Only when the manager implements IExtensionValidContext are extensions narrowed to
            // those whose associated context is in its valid set.
            if (manager != null)
            {
                var validContext = manager.GetValidContexts();
                extensions = extensions.Where(definition => validContext.Contains(definition.AssosiatedContext));
            }

            // Loaded extensions come first (true sorts above false in descending order), then
            // alphabetically; loaded "Zeta" precedes unloaded "Alpha".
            return extensions
                    .OrderByDescending(definition => definition.Loaded)
                    .ThenBy(definition => definition.Name);
        }

        /// <summary>
        /// Asks for a .wbex file and installs it into the per-user extensions folder; a cancelled
        /// picker or a path to no file skips installing and leaves the list unchanged.
        /// </summary>
        private void ShowWbexOpen()
        {
            string operation = _container.Renderer.ShowFileOpenDialog("Wbex files (*.wbex)|*.wbex", "");
            if (File.Exists(operation))
            {
                // Get the **user** extension folder                
                IInstallUninstallExtensions installer = _context.Manager.GetInstallServices();
                // Resolves to <user data dir>/ACT/extensions.
                string targetFolder = System.IO.Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "extensions");
                installer.InstallBinaryExtension(targetFolder, operation);
                UpdateExtensionComponentList();
            }
        }

        /// <summary>
        /// Brings the tile list in line with the current extension set, touching only the tiles
        /// that changed.
        /// </summary>
        private void UpdateExtensionComponentList()
        {
            var newExtensionList = GetExtensions().ToList();
            var extensionComponentList = GetComponent<ComponentListComponentRenderer>("List");
            // Held so the same install tile can be re-added last after new extension tiles are
            // appended.
            var installComponent = extensionComponentList.GetComponent(_installComponentName) as ComponentRenderer;
            extensionComponentList.RemoveComponentByName(_installComponentName);

            // Remove removed extension components
            var removedExtensions = _extensionsList.Where(ext => !newExtensionList.Contains(ext));
            foreach (IExtensionDefinition ext in removedExtensions)
            {
                string name = CreateExtensionManagerComponentName(ext);
                extensionComponentList.RemoveComponentByName(name);
            }

            // Add added extension components
            var addedExtensions = newExtensionList.Where(ext => !_extensionsList.Contains(ext));
            foreach (IExtensionDefinition ext in addedExtensions)
            {
                extensionComponentList.AddComponent(CreateExtensionManagerComponent(ext));
            }
            // Re-adding keeps the install tile after any newly added extension tiles.
            extensionComponentList.AddComponent(installComponent);

            extensionComponentList.Refresh();
            // Snapshot replaced only after the tiles match, so the next diff starts from what is
            // shown.
            _extensionsList = newExtensionList;
        }

        /// <summary>
        /// Creates the headerless, non-modal, fixed-size folder dialog that closes on an outside
        /// click; any of its button clicks refreshes the tile list.
        /// </summary>
        private DialogComponentRenderer CreateExtensionFolderDialog(int width, int height)
        {
            ExtensionFolderComponentRenderer extensionFolder;
            var dlg = CreateDialog<ExtensionFolderComponentRenderer>("ExtFoldDialog", "extensionFolderComponent", Message.Format("Extension Folder"),
                width, height, out extensionFolder, 0, null);
            dlg.CloseWhenClickOutside = true;
            dlg.ShowHeader = false;
            dlg.Resizable = false;
            dlg.Modal = false;
            extensionFolder.ButtonClicked +=
                (renderer, args) => { UpdateExtensionComponentList(); };
            return dlg;
        }

        /// <summary>
        /// Must be called after Initialize, which creates _backButton.
        /// </summary>
        public void SetPreviousPanel(PanelComponentRenderer previousPanel)
        {
            _previousPanel = previousPanel;

            if(_previousPanel == null)
            {
                _backButton.Hide();
            }
            else
            {
                _backButton.Show();
            }
        }
    }
}
