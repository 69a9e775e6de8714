/*
 * Modal dialog for working with installed extensions: a grid lists them, a search box filters the
 * grid, and a context menu on the grid acts on the selected rows. Load and unload choices are only
 * recorded in the grid; the caller reads them back through ExtensionToLoad and ExtensionToUnload
 * after the dialog closes and applies them itself. Uninstalling, by contrast, runs from inside the
 * menu straight away. While inactive, the search box shows a grey placeholder, and _isSearchActive
 * makes sure that placeholder text is never sent to the grid as a query.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interop;
using Melmedex.ACT.WorkBench.Commands;
using Melmedex.ACT.WorkBench.Preferences;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ACT.WorkBench.UI
{
    internal class ExtensionManagerDialog : Dialog
    {
        private readonly NativeManager _manager;
        private ExtensionGridView _extensionGridView;
        private SelectionContextMenu _selectionContextMenu;
        private TextBox _searchBox;
        /// <summary>
        /// True while the box holds user text rather than the placeholder; text changes reach the
        /// grid's search only while it is true.
        /// </summary>
        private bool _isSearchActive;

        private readonly Size _defaultSize = new Size(600, 400);

        public ExtensionManagerDialog(NativeManager manager)
        {
            _manager = manager;
            
            Initialize();
        }

        private void Initialize()
        {
            Size = _defaultSize;

            Text = Message.Format("Extensions Manager");

            // The grid is created before the context menu, which keeps a reference to it and reads
            // its selection each time it opens.
            _extensionGridView = new ExtensionGridView(_manager);
            _extensionGridView.BeforeShowContextMenu += OnBeforeShowContextMenu;

            _selectionContextMenu = new SelectionContextMenu(_manager, _extensionGridView);

            _searchBox = new TextBox();
            _searchBox.MaximumSize = new Size(150, 20);
            _isSearchActive = false;
            // The placeholder is set before TextChanged is subscribed, so filling it in does not
            // run a search.
            ResetSearchBox(_searchBox);
            _searchBox.TextChanged += SearchBoxOnTextChanged;
            _searchBox.GotFocus += SearchBoxOnGotFocus;
            _searchBox.LostFocus += SearchBoxOnLostFocus;

            var closeButton = new Button(Message.Format("Close"));
            closeButton.Click += CloseButtonClick;

            var leftPanel = new TableLayoutPanel();
            // Layout is suspended while rows, columns and controls are added, then resumed once,
            // so it is computed only after all of them are in place.
            leftPanel.SuspendLayout();
            leftPanel.Rows.Add(TableLayoutSizeType.Percent, 0);
            leftPanel.Columns.Add(TableLayoutSizeType.Absolute, 150);
            leftPanel.Columns.Add(TableLayoutSizeType.Relative, 100);
            leftPanel.Columns.Add(TableLayoutSizeType.Percent, 0);
            leftPanel.Controls.Add(_searchBox, 0, 0);
            leftPanel.Controls.Add(closeButton, 0, 2);
            leftPanel.ResumeLayout();

            // In the main panel the grid takes the relative row, and the search box and close
            // button share the 25-unit strip below it.
            var control = new TableLayoutPanel();
            control.SuspendLayout();
            control.Rows.Add(TableLayoutSizeType.Relative, 100);
            control.Rows.Add(TableLayoutSizeType.Absolute, 25);
            control.Columns.Add(TableLayoutSizeType.Relative, 100);
            control.Controls.Add(_extensionGridView, 0, 0);
            control.Controls.Add(leftPanel, 1, 0);
            control.ResumeLayout();

            SetControl(control);
        }

        /// <summary>
        /// Both properties pass through the grid's pending sets; read them after the dialog closes
        /// to apply the user's choices.
        /// </summary>
        public IEnumerable<IExtensionDefinition> ExtensionToLoad
        {
            get
            {
                return _extensionGridView.ExtensionToLoad;
            }
        }

        public IEnumerable<IExtensionDefinition> ExtensionToUnload
        {
            get
            {
                return _extensionGridView.ExtensionToUnload;
            }
        }

        public override void Show()
        {
            base.Show();

            // Focus goes to the grid after showing, so the search box's GotFocus handler does not
            // clear the placeholder as soon as the dialog opens.
            _extensionGridView.Focus();
        }

        private void CloseButtonClick(object sender, EventArgs args)
        {
            Close();
        }

        private void OnBeforeShowContextMenu(object sender, GridViewContextMenuEventArgs args)
        {
            // The menu updates which items it shows from the current selection just before it
            // appears at the grid's screen location.
            _selectionContextMenu.Update();
            _selectionContextMenu.Show(args.GlobalLocation);
        }

        private void SearchBoxOnGotFocus(object sender, EventArgs args)
        {
            // Only the first focus after the placeholder was shown clears it; later focus changes
            // while the box holds text leave the query as it is.
            if (!_isSearchActive)
            {
                _searchBox.ForeColor = Palette.Black;
                _searchBox.Text = "";

                _isSearchActive = true;
            }
        }

        private void SearchBoxOnLostFocus(object sender, EventArgs args)
        {
            // Empty or whitespace-only text falls back to the placeholder. The flag is cleared
            // before the reset, so writing the placeholder text does not reach the grid's search.
            if (string.IsNullOrWhiteSpace(_searchBox.Text))
            {
                _isSearchActive = false;
                ResetSearchBox(_searchBox);

                return ;
            }

            _isSearchActive = true;
        }

        private void SearchBoxOnTextChanged(object sender, TextBoxTextChangedEventArgs args)
        {
            if (_isSearchActive)
            {
                _extensionGridView.Search(args.Text);
            }
        }

        private static void ResetSearchBox(TextBox searchBox)
        {
            searchBox.Text = Message.Format("Search...");
            searchBox.ForeColor = Palette.Gray;
        }

        private class SelectionContextMenu : ContextMenu
        {
            private readonly NativeManager _manager;
            private readonly ExtensionGridView _gridView;
            private readonly MenuSeparator _separator;
            private readonly MenuItem _uninstallItem;
            private readonly MenuItem _unloadItem;
            private readonly MenuItem _loadItem;
            private readonly MenuItem _loadAsDefaultItem;
            private readonly MenuItem _notLoadAsDefault;

            internal SelectionContextMenu(NativeManager manager, ExtensionGridView gridView)
            {
                _manager = manager;
                _gridView = gridView;

                _loadAsDefaultItem = new MenuItem(Message.Format("Load as Default"));
                _loadAsDefaultItem.Clicked += LoadAsDefaultItemOnClicked;
                Items.Add(_loadAsDefaultItem);

                _notLoadAsDefault = new MenuItem(Message.Format("Do Not Load as Default"));
                _notLoadAsDefault.Clicked += NotLoadAsDefaultItemOnClicked;
                Items.Add(_notLoadAsDefault);

                _separator = new MenuSeparator();
                Items.Add(_separator);

                _loadItem = new MenuItem(Message.Format("Load"));
                _loadItem.Clicked += LoadItemOnClicked;
                Items.Add(_loadItem);

                _unloadItem = new MenuItem(Message.Format("Unload"));
                _unloadItem.Clicked += UnloadItemOnClicked;
                Items.Add(_unloadItem);

                Items.Add(new MenuSeparator());

                _uninstallItem = new MenuItem(Message.Format("Uninstall"));
                _uninstallItem.Image = Addin.ImageLibrary["delete"];
                _uninstallItem.Clicked += UninstallItemOnClicked;
                Items.Add(_uninstallItem);
            }

            /// <summary>
            /// Recomputed each time the menu opens. LINQ All is true on an empty sequence, so with
            /// nothing selected both default items show and Uninstall is enabled. With a mixed
            /// selection, say one default and one non-default extension, both default items and the
            /// separator after them are hidden.
            /// </summary>
            public void Update()
            {
                // Uninstall is allowed only when every selected extension is in binary format and
                // not currently loaded.
                bool uninstallable = _gridView.SelectedDefinitions.All(definition => definition.Format == ExtensionFormat.Binary && !definition.Loaded);
                bool defaultDefinition = _gridView.SelectedDefinitions.All(definition => PreferenceHelper.IsDefault(definition.Identifier));
                bool notDefaultDefinition = _gridView.SelectedDefinitions.All(definition => !PreferenceHelper.IsDefault(definition.Identifier));

                _loadAsDefaultItem.Visible = notDefaultDefinition;
                _notLoadAsDefault.Visible = defaultDefinition;
                _separator.Visible = defaultDefinition || notDefaultDefinition;

                _uninstallItem.Enabled = uninstallable;
            }

            private void NotLoadAsDefaultItemOnClicked(object sender, MenuItemClickEventArgs args)
            {
                foreach (IExtensionDefinition definition in _gridView.SelectedDefinitions)
                {
                    _gridView.UnsetDefaultDefinition(definition);
                }
            }

            private void LoadAsDefaultItemOnClicked(object sender, MenuItemClickEventArgs args)
            {
                foreach (IExtensionDefinition definition in _gridView.SelectedDefinitions)
                {
                    // An extension is marked for loading only if the grid accepted it as a
                    // default.
                    bool result = _gridView.SetDefaultDefinition(definition);
                    if (result)
                    {
                        _gridView.SetDefinitionStatus(definition, true);
                    }
                }
            }

            private void LoadItemOnClicked(object sender, MenuItemClickEventArgs args)
            {
                foreach (IExtensionDefinition definition in _gridView.SelectedDefinitions)
                {
                    _gridView.SetDefinitionStatus(definition, true);
                }
            }

            private void UnloadItemOnClicked(object sender, MenuItemClickEventArgs args)
            {
                foreach (IExtensionDefinition definition in _gridView.SelectedDefinitions)
                {
                    _gridView.SetDefinitionStatus(definition, false);
                }
            }

            private void UninstallItemOnClicked(object sender, MenuItemClickEventArgs args)
            {
                foreach (IExtensionDefinition definition in _gridView.SelectedDefinitions)
                {
                    string message = Message.Format("Are you sure you want to completely remove the {0} extension?", definition.Name);
                    DialogResult result = MessageBox.Show(null, message, Message.Format("Uninstall"), MessageBoxType.Question, MessageBoxButtons.YesNo);
                    // Any answer other than No uninstalls; the user is asked about each selected
                    // extension separately.
                    if (result != DialogResult.No)
                    {
                        CommandHelper.UninstallExtension(definition.Identifier);
                    }
                }

                // Success is judged by reading the installed definitions again, not by each
                // command's result. A selected extension whose identifier no longer appears counts
                // as uninstalled, so declined or failed removals are left out.
                List<IExtensionDefinition> definitions = ExtensionHelper.ExtensionDefinitions(_manager.ExtensionManager).ToList();
                List<IExtensionDefinition> unInstalled = new List<IExtensionDefinition>();
                foreach (IExtensionDefinition definition in _gridView.SelectedDefinitions)
                {
                    if (!definitions.Any(def => def.Identifier.IsEqual(definition.Identifier, true, true))) unInstalled.Add(definition);
                }

                if (unInstalled.Any())
                {
                    string message;
                    // A single removal gets a message that names it; two or more, such as A and B,
                    // are listed as "A, B".
                    if (unInstalled.Count == 1)
                    {
                        message = Message.Format("The extension {0} was successfully uninstalled.", unInstalled[0].Name);
                    }
                    else
                    {
                        string name = unInstalled.Select(def => def.Name).Join(", ");
                        message = Message.Format("The following extensions were successfully uninstalled: {0}.", name);
                    }
                    MessageBox.Show(null, message, Message.Format("Uninstall"), MessageBoxType.Information, MessageBoxButtons.Ok);
                    Log.WriteMessage(message);

                    // The message is shown and logged before the removed rows are dropped from the
                    // grid; rows for extensions that are still installed stay.
                    unInstalled.ForEach(_gridView.RemoveDefinitionRow);
                }
            }
        }

    }
}
