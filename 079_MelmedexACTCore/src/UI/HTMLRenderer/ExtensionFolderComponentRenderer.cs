/*
 * Renders a preferences panel for additional extension folders and a debug-mode flag. Initialize
 * copies both values from the preference service into an ExtensionFolderWebObject, attaches five
 * named callbacks and fills the localized labels. Each callback handler fetches the preference
 * service again and stops if it is null. The folder handlers then edit the shared Folders list in
 * place, write the whole list back, refresh the view and raise ButtonClicked. Only the attributed
 * properties of the data object are serialized to JSON.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Melmedex.ACT.Core.Utilities;
    using Melmedex.ACT.Interop;
    using Melmedex.ACT.Interfaces.UserInterface;
    using Melmedex.ACT.Interfaces.UserInterface.Components;
    using Core.XmlDataModel.UI;
    using Newtonsoft.Json;
    using Melmedex.Core.Locale;

    [UIComponent("extensionFolderComponent", true)]
    class ExtensionFolderComponentRenderer : ComponentRenderer
    {
        /// <summary>
        /// Application context taken from the container's UIRenderer; its Manager supplies the
        /// preference service on every call.
        /// </summary>
        private ApplicationContext _context;

        public ExtensionFolderComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // Container.Renderer is cast directly, so a host whose renderer is not a UIRenderer
            // makes construction throw.
            UIRenderer uiRenderer = (UIRenderer)Container.Renderer;

            _context = uiRenderer.ApplicationContext;
        }

        protected override DataWebObject InternalCreateData()
        {
            return new ExtensionFolderWebObject(_componentWebObject.Name);
        }

        public override void Initialize()
        {
            base.Initialize();

            // _data holds the object built by InternalCreateData, hence the cast.
            ExtensionFolderWebObject data = (ExtensionFolderWebObject)_data;

            IExtensionsPreferences prefs = _context.Manager.GetPreferenceService();
            // Without a preference service the panel still renders, with no folders and debug mode
            // off.
            if (prefs != null)
            {
                // ToList makes a separate list, so later handler edits change this list, which is
                // then written back to the preferences whole.
                data.Folders = prefs.GetAdditionalExtensionFolders().ToList();
                data.DebugMode = prefs.GetDebugModeStatus();
            }
            else
            {
                data.Folders = new List<string>();
                data.DebugMode = false;
            }

            // Each callback's name is what a folder handler reports as ButtonName when it raises
            // ButtonClicked.
            CallbackWebObject add = new CallbackWebObject("add", Container);
            add.Called += AddOnCalled;
            data.AddClicked = add;

            CallbackWebObject remove = new CallbackWebObject("remove", Container);
            remove.Called += RemoveOnCalled;
            data.RemoveClicked = remove;

            CallbackWebObject explore = new CallbackWebObject("explore", Container);
            explore.Called += ExploreOnCalled;
            data.ExploreClicked = explore;

            CallbackWebObject change = new CallbackWebObject("change", Container);
            change.Called += OnChangeOnCalled;
            data.OnChange = change;

            CallbackWebObject debugMode = new CallbackWebObject("debugMode", Container);
            debugMode.Called += DebugModeClickOnCalled;
            data.DebugModeClicked = debugMode;

            // Label texts are stored under fixed keys, and each one goes through Message.Format
            // for localization.
            data.TranslatedTexts = new Dictionary<string, string>();
            data.TranslatedTexts["Help"] = Message.Format("If you remove a folder, extensions will be updated only at restart.");

            data.TranslatedTexts["AddFolder"] = Message.Format("Add Folder");

            data.TranslatedTexts["CatDevelopment"] = Message.Format("Development");
            data.TranslatedTexts["CatAdditionalFolders"] = Message.Format("Additional Extension Folders");
            data.TranslatedTexts["DebugMode"] = Message.Format("Debug Mode");
        }

        private void DebugModeClickOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            IExtensionsPreferences prefs = _context.Manager.GetPreferenceService();
            if (prefs == null)
            {
                // do not process
                return;
            }

            // The first callback argument is unboxed as a bool, so it must arrive as a boolean.
            prefs.SetDebugModeStatus((bool)e.WebObject.Args[0]);
        }

        /// <summary>
        /// Raised after a change to the folder list, carrying the name of the callback that caused
        /// it; debug-mode changes do not raise it.
        /// </summary>
        public event ButtonClickedEventHandler ButtonClicked;

        private void AddOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            IExtensionsPreferences prefs = _context.Manager.GetPreferenceService();
            if (prefs == null)
            {
                // do not process
                return;
            }

            // Only a path that exists as a directory is added. Any other result, including null or
            // empty, leaves the list and preferences unchanged.
            String folder = _container.Renderer.ShowFolderOpenDialog("");
            if (Directory.Exists(folder))
            {
                ExtensionFolderWebObject data = (ExtensionFolderWebObject)_data;

                // Duplicates are not checked, so the same folder can be added twice.
                data.Folders.Add(folder);
                prefs.SetAdditionalExtensionFolders(data.Folders);

                Refresh();

                if (ButtonClicked != null)
                    ButtonClicked(this, new ButtonClickedEventArgs() { ButtonName = sender.Name });
            }
        }

        private void RemoveOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            IExtensionsPreferences prefs = _context.Manager.GetPreferenceService();
            if (prefs == null)
            {
                // do not process
                return;
            }

            // The first argument is the entry index. An index outside the list makes RemoveAt
            // throw before the preferences are touched.
            int index = Convert.ToInt32(e.WebObject.Args[0]);

            ExtensionFolderWebObject data = (ExtensionFolderWebObject)_data;

            data.Folders.RemoveAt(index);
            prefs.SetAdditionalExtensionFolders(data.Folders);

            Refresh();

            if (ButtonClicked != null)
                ButtonClicked(this, new ButtonClickedEventArgs() { ButtonName = sender.Name });
        }

        private void ExploreOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            IExtensionsPreferences prefs = _context.Manager.GetPreferenceService();
            if (prefs == null)
            {
                // do not process
                return;
            }

            int index = Convert.ToInt32(e.WebObject.Args[0]);

            ExtensionFolderWebObject data = (ExtensionFolderWebObject)_data;

            // The picker opens at the current folder, and only an existing directory replaces the
            // entry. For example, picking a new path for entry 1 overwrites Folders[1] in place.
            String folder = _container.Renderer.ShowFolderOpenDialog(data.Folders[index]);
            if (Directory.Exists(folder))
            {
                data.Folders[index] = folder;
                prefs.SetAdditionalExtensionFolders(data.Folders);

                Refresh();

                if (ButtonClicked != null)
                    ButtonClicked(this, new ButtonClickedEventArgs() { ButtonName = sender.Name });
            }
        }

        private void OnChangeOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            IExtensionsPreferences prefs = _context.Manager.GetPreferenceService();
            if (prefs == null)
            {
                // do not process
                return;
            }

            // The arguments are the entry index and the new path text. Unlike Explore, this stores
            // the path without checking that the directory exists.
            int index = Convert.ToInt32(e.WebObject.Args[0]);
            string folder = (string)e.WebObject.Args[1];

            ExtensionFolderWebObject data = (ExtensionFolderWebObject)_data;

            data.Folders[index] = folder;
            prefs.SetAdditionalExtensionFolders(data.Folders);

            Refresh();

            if (ButtonClicked != null)
                ButtonClicked(this, new ButtonClickedEventArgs() { ButtonName = sender.Name });
        }
    }

    /// <summary>
    /// Opt-in serialization: only members marked JsonProperty reach the page.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    class ExtensionFolderWebObject : DataWebObject
    {
        public ExtensionFolderWebObject(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Folder paths in display order; the handlers address entries by their index in this list.
        /// </summary>
        [JsonProperty]
        public List<string> Folders { get; set; }

        [JsonProperty]
        public CallbackWebObject AddClicked { get; set; }

        [JsonProperty]
        public CallbackWebObject RemoveClicked { get; set; }

        [JsonProperty]
        public CallbackWebObject ExploreClicked { get; set; }

        [JsonProperty]
        public CallbackWebObject OnChange { get; set; }

        /// <summary>
        /// Initial state of the debug-mode toggle. It is set only in Initialize, not when the
        /// toggle is clicked.
        /// </summary>
        [JsonProperty]
        public bool DebugMode { get; set; }

        [JsonProperty]
        public CallbackWebObject DebugModeClicked { get; set; }
    }
}
