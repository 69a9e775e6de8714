/*
 * Renders one extension as a button with a drop-down menu. SetExtension stores the extension and
 * calls UpdateData, which rebuilds the search keywords, icon, colors, tooltip and the menu entries
 * that fit the extension's current state. The main click toggles loading, and menu clicks are
 * dispatched by comparing the chosen entry text with the localized entry names. Handlers that act
 * raise ButtonClicked. The About and Build handlers pass the extension to companion components,
 * which SetAboutAndBuildComponents must supply first.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Melmedex.ACT.Core.Utilities;
    using Melmedex.ACT.Interop;
    using Melmedex.ACT.Interfaces.UserInterface;
    using Melmedex.ACT.Interfaces.UserInterface.Components;
    using Core.XmlDataModel.UI;
    using Newtonsoft.Json;
    using Melmedex.Core.Locale;

    [UIComponent("extensionManagerComponent")]
    public class ExtensionManagerComponentRenderer : ButtonWithMenuComponentRenderer
    {
        /// <summary>
        /// Localized once, when the type is initialized; the same strings are shown in the menu and
        /// compared in MenuEntryOnCalled.
        /// </summary>
        public static readonly String EntryLoadName = Message.Format("Load extension");
        public static readonly String EntryUnloadName = Message.Format("Unload extension");
        public static readonly String EntryLoadAsDefaultName = Message.Format("Load as default");
        public static readonly String EntryDoNotLoadAsDefaultName = Message.Format("Do not load as default");
        public static readonly String EntryUninstallName = Message.Format("Uninstall");
        public static readonly String EntryBuildName = Message.Format("Build");
        public static readonly String EntryAboutName = Message.Format("About");

        private readonly ApplicationContext _context;
        /// <summary>
        /// The extension shown. It is null until SetExtension is called, and UpdateData does
        /// nothing while it is null.
        /// </summary>
        private IExtensionDefinition _extension;
        /// <summary>
        /// Companions set by SetAboutAndBuildComponents. The About and Build handlers dereference
        /// them, so they must be set before those entries are chosen.
        /// </summary>
        private AboutExtensionComponentRenderer _aboutComp;
        private BuildBinaryExtensionComponentRenderer _buildComp;

        public ExtensionManagerComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            UIRenderer uiRenderer = (UIRenderer)Container.Renderer;

            _context = uiRenderer.ApplicationContext;

            _extension = null;
        }

        protected override DataWebObject InternalCreateData()
        {
            // Reuses the base data and gives both the main and the menu callbacks the same
            // localized lock message.
            ButtonWithMenuWebObject data = (ButtonWithMenuWebObject)base.InternalCreateData();

            data.MainClicked.LockMessage = new LockMessage(this, Message.Format("Work in progress..."));
            data.MenuEntryClicked.LockMessage = new LockMessage(this, Message.Format("Work in progress..."));

            return data;
        }

        public void SetExtension(IExtensionDefinition extension)
        {
            _extension = extension;
            UpdateData();
        }

        public void SetAboutAndBuildComponents(AboutExtensionComponentRenderer aboutComp, BuildBinaryExtensionComponentRenderer buildComp)
        {
            _aboutComp = aboutComp;
            _buildComp = buildComp;
        }

        /// <summary>
        /// Builds a pipe-separated search string from the name, description, author and all
        /// contexts, then adds the name and tagName:name for each wizard, sim entity and workflow.
        /// </summary>
        void UpdateKeyWords()
        {
            ACT.Core.XmlDataModel.Extension extension = _context.Manager.GetExtensionReader(_extension).GetOriginalDataModel();

            string keyWords = _extension.Name + '|' + extension.Description + '|' + extension.Author;

            IEnumerable<string> contexts = extension.GetContexts();
            keyWords += '|' + StringExtensions.Join(contexts, "|");

            foreach (var wiz in extension.Wizards)
            {
                var header = wiz.Name;
                var filename = wiz.TagName;

                // For a wizard named Setup with tag W, this appends |Setup|W:Setup.
                keyWords += '|' + header + '|' + filename + ':' + header;
            }

            foreach (var simData in extension.SimDatas)
            {
                foreach (var simEntity in simData.SimEntities)
                {
                    var header = simEntity.Name;
                    var filename = simEntity.TagName;

                    keyWords += '|' + header + '|' + filename + ':' + header;
                }
            }

            foreach (var workflows in extension.Workflows)
            {
                var header = workflows.Name;
                var filename = workflows.TagName;

                keyWords += '|' + header + '|' + filename + ':' + header;
            }

            KeyWords = keyWords;
        }

        /// <summary>
        /// Recomputes the view from the extension's current Loaded state, default status and
        /// Format, then hands the name, icon and ordered entry list to SetDatas.
        /// </summary>
        public void UpdateData()
        {
            if (_extension == null)
                return;

            UpdateKeyWords();

            ACT.Core.XmlDataModel.Extension extensionXML = _context.Manager.GetExtensionReader(_extension).GetOriginalDataModel();

            // Any Icon other than the empty string is joined to the extension folder with a slash,
            // so folder C:/ext and icon a.png give C:/ext/a.png. An empty Icon keeps the default
            // image.
            String icon = "images/defaultExtension.png";
            if (extensionXML.Icon != "")
                icon = _extension.Folder + "/" + extensionXML.Icon;

            List<string> menuEntryNames = new List<string>();

            // Load/Unload
            if (_extension.Loaded)
            {
                // Loaded extensions offer Unload and use the loaded background colors; unloaded
                // ones offer Load.
                menuEntryNames.Add(EntryUnloadName);

                Tooltip = Message.Format("Click to unload extension");

                BackgroundColor = "#c2e6b3";
                HoverBackgroundColor = "#b6d7a8";
            }
            else
            {
                menuEntryNames.Add(EntryLoadName);

                Tooltip = Message.Format("Click to load extension");

                BackgroundColor = "#ffffff";
                HoverBackgroundColor = "#eeeeee";
            }

            // Load as default
            IExtensionsPreferences prefs = _context.Manager as IExtensionsPreferences;
            // Preferences come from an as-cast of the manager. If the manager does not implement
            // IExtensionsPreferences, no default entry is added and TopRightInformation keeps its
            // previous value.
            if (prefs != null)
            {
                bool isDefault = prefs.IsDefault(_extension.Identifier);

                if (isDefault)
                {
                    TopRightInformation = Message.Format("Default");

                    menuEntryNames.Add(EntryDoNotLoadAsDefaultName);
                }
                else
                {
                    TopRightInformation = "";

                    menuEntryNames.Add(EntryLoadAsDefaultName);
                }
            }

            // Uninstall
            if (!_extension.Loaded && _extension.Format != "xml")
            {
                // Uninstall is offered only for unloaded extensions whose Format is not xml, and
                // Build only for xml ones, so the two never appear together.
                menuEntryNames.Add(EntryUninstallName);
            }

            // Separator
            menuEntryNames.Add(ENTRY_SEPARATOR);

            // Build
            if (_extension.Format == "xml")
            {
                menuEntryNames.Add(EntryBuildName);
            }

            // About
            menuEntryNames.Add(EntryAboutName);

            // For a loaded, non-default xml extension the order is: Unload, Load as default,
            // separator, Build, About.
            SetDatas(_extension.Name, icon, menuEntryNames);
        }

        /// <summary>
        /// The main click toggles loading exactly like the Load/Unload entry.
        /// </summary>
        protected override void MainClickOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            LoadClickedOnCalled(sender, e);
        }

        protected override void MenuEntryOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // The first argument is the entry text. Texts that match no entry, the separator
            // included, are ignored.
            String name = (String)e.WebObject.Args[0];
            if (name == EntryLoadName || name == EntryUnloadName)
            {
                LoadClickedOnCalled(sender, e);
            }
            else if (name == EntryLoadAsDefaultName || name == EntryDoNotLoadAsDefaultName)
            {
                LoadAsDefaultClickedOnCalled(sender, e);
            }
            else if (name == EntryUninstallName)
            {
                UninstallClickedOnCalled(sender, e);
            }
            else if (name == EntryBuildName)
            {
                BuildClickedOnCalled(sender, e);
            }
            else if (name == EntryAboutName)
            {
                AboutClickedOnCalled(sender, e);
            }
        }

        public event ButtonClickedEventHandler ButtonClicked;

        /// <summary>
        /// Unloads the extension if it is loaded and loads it otherwise, then rebuilds and
        /// refreshes. ButtonName is always the Load text, whichever way it toggled.
        /// </summary>
        private void LoadClickedOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            ILoadUnloadExtensions loadServices = _context.Manager.GetLoadServices();
            if (_extension.Loaded)
            {
                loadServices.UnloadExtension(_extension);
            }
            else
            {
                loadServices.LoadExtension(_extension);
            }

            UpdateData();

            Refresh();

            if (ButtonClicked != null)
                ButtonClicked(this, new ButtonClickedEventArgs() { ButtonName = EntryLoadName });
        }

        private void LoadAsDefaultClickedOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            IExtensionsPreferences prefs = _context.Manager as IExtensionsPreferences;
            if (prefs == null)
            {
                // do not process
                return;
            }

            IDefinitionIdentifier identifier = _extension.Identifier;

            bool isDefault = prefs.IsDefault(identifier);

            if (isDefault)
            {
                prefs.RemoveDefaultExtension(identifier);
            }
            else
            {
                prefs.AddDefaultExtension(identifier);

                // Making an extension the default also loads it if needed; removing the default
                // leaves it loaded.
                if (!_extension.Loaded)
                {
                    // load it also with update UI
                    var loadServices = _context.Manager.GetLoadServices();
                    loadServices.LoadExtension(_extension);
                }
            }

            UpdateData();

            Refresh();

            // Here and in the handlers below, ButtonName is the menu entry text taken from the
            // first argument.
            if (ButtonClicked != null)
                ButtonClicked(this, new ButtonClickedEventArgs() { ButtonName = (String)e.WebObject.Args[0] });
        }

        private void UninstallClickedOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // Uninstall passes false as the second argument and does not rebuild or refresh this
            // view.
            ApplicationContext context = ((UIRenderer)this.Container.Renderer).ApplicationContext;

            IInstallUninstallExtensions installServices = context.Manager.GetInstallServices();
            installServices.UninstallExtension(_extension, false);

            if (ButtonClicked != null)
                ButtonClicked(this, new ButtonClickedEventArgs() { ButtonName = (String)e.WebObject.Args[0] });
        }

        private void AboutClickedOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // The About component is refreshed after it receives the extension, while the Build
            // component below only receives it.
            _aboutComp.SetExtension(_extension);
            _aboutComp.Refresh();

            if (ButtonClicked != null)
                ButtonClicked(this, new ButtonClickedEventArgs() { ButtonName = (String)e.WebObject.Args[0] });
        }

        private void BuildClickedOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            _buildComp.SetExtension(_extension);

            if (ButtonClicked != null)
                ButtonClicked(this, new ButtonClickedEventArgs() { ButtonName = (String)e.WebObject.Args[0] });
        }
    }

    /// <summary>
    /// Data object that pairs a text with a click callback.
    /// </summary>
    public class ExtensionManagerInstallWebObject : DataWebObject
    {
        [JsonProperty]
        public String Text;

        public ExtensionManagerInstallWebObject(string name)
            : base(name)
        {
        }

        [JsonProperty]
        public CallbackWebObject Clicked { get; set; }
    }
}
