/*
 * A file-browsing panel for a repository, laid out as a table on top of the inherited file table
 * panel. A toolbar row holds the path label and box, the up button, an optional new-folder button,
 * the refresh button, and an optional keyword search box with a search-options button. Below it,
 * the single cell of the central panel holds either the inherited file list or a search results
 * panel. Showing results removes the file list from that cell and adds the results panel; hiding
 * does the reverse, and SearchResultsVisible records which one is shown. Keyword, saved and
 * advanced searches all fill the same results list with one row per hit, and double-clicking a hit
 * rebuilds its path and passes it to OnFileOpened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.EKM.Models;
using com.melmedex.ingress.connector.model;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Messaging;
using Melmedex.Core.Locale;
using Melmedex.UI.Dialogs;
using Melmedex.EKM.Gui;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit.Drawing;
using Color = Melmedex.Utilities.Color;
using Melmedex.UI;

namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Members used here but not declared in this class are inherited from FileTableLayoutPanel:
    /// _fileListView, _repoFolderBox, _upButton, _refreshButton, FileNameTextBox,
    /// fileListView_SelectedIndexChanged and OnFileOpened.
    /// </summary>
    class EkmRepositoryPanel : FileTableLayoutPanel
    {
        private Melmedex.UI.Toolkit.Dialog _hostDialog;
        /// <summary>
        /// Layout sizes in pixels: toolbar row height, width of each toolbar button column, and the
        /// margin unit used for the top spacer row and the height total.
        /// </summary>
        private int LINEHEIGHT = 30;
        private int BUTTONWIDTH = 28;
        private int MARGIN = 4;

        /// <summary>
        /// Text of the placeholder item that a new folder starts with. If the user clears the label
        /// while editing, the placeholder text becomes the folder name.
        /// </summary>
        private static string DefaultFolderName = Message.Format("New Folder");
        /// <summary>
        /// Icons are loaded once and shared by all instances: the folder icon marks new placeholder
        /// items, and the archive icon marks every search hit.
        /// </summary>
        private static Melmedex.UI.Toolkit.Image _folderImage = Melmedex.EKM.Gui.Addin.Images["folder"];
        private static Melmedex.UI.Toolkit.Image _archivedImage = Melmedex.EKM.Gui.Addin.Images["ProjectArchive"];

        
        /// <summary>
        /// Set to true in the constructor before it is checked, so the search results panel is
        /// built for every instance.
        /// </summary>
        bool _showFilesInView;
        private Melmedex.UI.Toolkit.ListView _searchListView;

        /// <summary>
        /// True while the search box shows its grey italic prompt instead of user text; the focus
        /// handlers switch it back and forth.
        /// </summary>
        bool _ekmSimpleSearchFieldIsEmpty = true;
        TextBox _ekmSimpleSearchTextBox;
        Button _ekmSearchMenuButton;
        /// <summary>
        /// Header row with a title and a close button, above the results list. It is built once and
        /// swapped into the central panel's only cell in place of _fileListView.
        /// </summary>
        TableLayoutPanel _searchResultsPanel;
        TableLayoutPanel _centralPanel;
        ContextMenu _contextMenuItem;
        /// <summary>
        /// True while the results panel occupies the central cell. HideSearchResults checks it, and
        /// the search methods and close handlers set it.
        /// </summary>
        public bool SearchResultsVisible { get; private set; }
        Label _repoFolderLabel;

        /// <summary>
        /// folderCreatable adds the new-folder button and enables label-edit handling; allowSearch
        /// adds the keyword box and the search-options button.
        /// </summary>
        internal EkmRepositoryPanel(Melmedex.UI.Toolkit.Dialog hostDialog, bool folderCreatable, bool allowSearch)
        {
            _hostDialog = hostDialog;
            _showFilesInView = true;
            // Height starts at zero and grows as rows are added: MARGIN, then LINEHEIGHT, then 300
            // for the central area, so the default values give 4 + 30 + 300 = 334 pixels.
            Height = 0;

            Columns.Add(TableLayoutSizeType.Percent, 100);

            // top and bottom margins
            Rows.Add(TableLayoutSizeType.Pixel, MARGIN * 2);
            this.Height += MARGIN;

            Rows.Add(TableLayoutSizeType.Pixel, LINEHEIGHT);
            TableLayoutPanel repoInfoRow = new TableLayoutPanel();
            // In this toolkit's Controls.Add the row index comes first and the column second, so
            // Rows.Count - 1 places the control in the row just added.
            Controls.Add(repoInfoRow, this.Rows.Count - 1, 0);
            this.Height += LINEHEIGHT;
            repoInfoRow.Rows.Add(TableLayoutSizeType.Percent, 100);

            string repoLabel = Message.Format("Repository:");
            SizeF labelLength = Melmedex.UI.Toolkit.Drawing.Graphics.MeasureStringWithNonspecificGraphics(repoLabel, this.Font);
            // The label column is 1.25 times the measured text width; for example, text 80 pixels
            // wide gets a 100-pixel column, which leaves room around the right-aligned label.
            repoInfoRow.Columns.Add(TableLayoutSizeType.Pixel, (int)(labelLength.Width * 1.25));
            _repoFolderLabel = new Label(repoLabel);
            _repoFolderLabel.Alignment = Melmedex.UI.Toolkit.Alignment.MiddleRight;
            // Each control goes into the column that was just added (Columns.Count - 1), so the
            // order of the Columns.Add calls sets the left-to-right order of the toolbar.
            repoInfoRow.Controls.Add(_repoFolderLabel, 0, repoInfoRow.Columns.Count - 1);

            // The path box column is sized in percent. When search is allowed, it shares the
            // leftover width with the 50-percent search column.
            repoInfoRow.Columns.Add(TableLayoutSizeType.Percent, 100);
            repoInfoRow.Controls.Add(_repoFolderBox, 0, repoInfoRow.Columns.Count - 1);

            repoInfoRow.Columns.Add(TableLayoutSizeType.Pixel, BUTTONWIDTH);
            repoInfoRow.Controls.Add(_upButton, 0, repoInfoRow.Columns.Count - 1);

            // This flag also controls whether ListViewAfterEditDelegate is attached below. The
            // button and the edit handler therefore always come together, since folder creation
            // needs both.
            if (folderCreatable)
            {
                repoInfoRow.Columns.Add(TableLayoutSizeType.Pixel, BUTTONWIDTH);
                Button newFolderButton = new Button(Melmedex.EKM.Gui.Addin.Images["newFolder"]);
                newFolderButton.ToolTipText = Message.Format("Create New Folder");
                newFolderButton.Click += NewFolderButtonDelegate;
                repoInfoRow.Controls.Add(newFolderButton, 0, repoInfoRow.Columns.Count - 1);
            }

            repoInfoRow.Columns.Add(TableLayoutSizeType.Pixel, BUTTONWIDTH);
            repoInfoRow.Controls.Add(_refreshButton, 0, repoInfoRow.Columns.Count - 1);

            if (allowSearch)
            {
                repoInfoRow.Columns.Add(TableLayoutSizeType.Percent, 50);
                // The box starts with the prompt text in grey italic, which matches
                // _ekmSimpleSearchFieldIsEmpty starting as true.
                _ekmSimpleSearchTextBox = new TextBox(Message.Format("Search Repository"));
                _ekmSimpleSearchTextBox.Font = new Font(_ekmSimpleSearchTextBox.Font, FontStyle.Italic);
                _ekmSimpleSearchTextBox.ForeColor = new Color((Byte)127, (Byte)127, (Byte)127);
                _ekmSimpleSearchTextBox.KeyDown += EkmSimpleSearchKeyPressDelegate;
                _ekmSimpleSearchTextBox.GotFocus += EkmSimpleSearchFieldGotFocusDelegate;
                _ekmSimpleSearchTextBox.LostFocus += EkmSimpleSearchFieldLostFocusDelegate;

                repoInfoRow.Controls.Add(_ekmSimpleSearchTextBox, 0, repoInfoRow.Columns.Count - 1);

                repoInfoRow.Columns.Add(TableLayoutSizeType.Pixel, 42);
                _ekmSearchMenuButton = new Button(Melmedex.EKM.Gui.Addin.Images["ekmSearchDropDown"]);
                _ekmSearchMenuButton.ToolTipText = Message.Format("Show Search Options");
 
                _ekmSearchMenuButton.Click += ShowEkmSearchOptionsButtonDelegate;
                repoInfoRow.Controls.Add(_ekmSearchMenuButton, 0, repoInfoRow.Columns.Count - 1);
            }


            // The last row takes all remaining height and holds the central panel whose one cell
            // switches between the file list and the search results.
            Rows.Add(TableLayoutSizeType.Percent, 100);

            _centralPanel = new TableLayoutPanel();
            Controls.Add(_centralPanel, this.Rows.Count - 1, 0);
            this.Height += 300;

            _centralPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
            _centralPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            
            // Built once and shown again on each right-click over a selected item.
            _contextMenuItem = CreateContextMenu();
            _fileListView.MouseUp += ListViewMouseUpDelegate;
            if (folderCreatable)
            {
                _fileListView.AfterLabelEdit += ListViewAfterEditDelegate;
            }

            // The file list is the initial content of the central cell; the search results panel
            // is only added when a search runs.
            _centralPanel.Controls.Add(_fileListView, 0, 0);


            if (_showFilesInView)
            {
                // Built here but not added to any parent; the search methods place it into
                // _centralPanel when there are results to show.
                _searchResultsPanel = new TableLayoutPanel();
                _searchResultsPanel.Rows.Add(TableLayoutSizeType.Pixel, LINEHEIGHT);
                _searchResultsPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
                Label searchResultText = new Label(Message.Format("Search Results"));
                searchResultText.Alignment = Melmedex.UI.Toolkit.Alignment.MiddleLeft;
                searchResultText.Font = new Font(searchResultText.Font, FontStyle.Bold);
                _searchResultsPanel.Controls.Add(searchResultText, 0, _searchResultsPanel.Columns.Count - 1);
                
                _searchResultsPanel.Columns.Add(TableLayoutSizeType.Pixel, 42);
                Button hideSearchResultsButton = new Button(Melmedex.EKM.Gui.Addin.Images["ekmSearchClose"]);
                hideSearchResultsButton.ToolTipText = Message.Format("Hide Search Results");
                hideSearchResultsButton.Click += ShowEkmSearchCloseButtonDelegate;
                _searchResultsPanel.Controls.Add(hideSearchResultsButton, 0, _searchResultsPanel.Columns.Count - 1);
                
                _searchListView = new Melmedex.UI.Toolkit.ListView();

                _searchListView.IsHeaderClickable = false;
                _searchListView.IsMultiSelectable = false;
                _searchListView.AreLabelsEditable = false; // needed to prevent two-click edit behavior
                
                // A single click copies the hit's name into the file name box, and a double click
                // opens it.
                _searchListView.SelectedIndexChanged += SearchListViewClickedDelegate;
                _searchListView.MouseDoubleClick += SearchListViewDoubleClickedDelegate;

                // Column order matters: the name is the item text, location is subitem 1 and
                // description is subitem 2, and OpenSelectedSearchItem reads the location from
                // SubItems[1].
                ListViewColumnHeader columnHeader = _searchListView.Columns.Add("Name");
                columnHeader.Width = 150;
                columnHeader = _searchListView.Columns.Add("Location");
                columnHeader.Width = 250;
                columnHeader = _searchListView.Columns.Add("Description");
                columnHeader.Width = 200;

                _searchResultsPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
                // The list goes in the second row, below the header, and spans beneath both the
                // title and the close-button columns.
                _searchResultsPanel.Controls.Add(_searchListView, 1, 0, 1, 2);

            }
        }

        /// <summary>
        /// One Delete entry that acts on the item currently selected in _fileListView.
        /// </summary>
        private ContextMenu CreateContextMenu()
        {
            ContextMenu contextMenuItem = new ContextMenu();
            MenuItem deleteMenuItem = new MenuItem(Message.Format("Delete"));
            deleteMenuItem.Image = Melmedex.EKM.Gui.Addin.Images["delete"];
            deleteMenuItem.Clicked += DeleteObjectHandler;
            contextMenuItem.Items.Add(deleteMenuItem);
            return contextMenuItem;
        }
        
        /// <summary>
        /// Navigating to another path first brings the file list back, so the newly listed folder
        /// contents are visible instead of stale search results.
        /// </summary>
        protected override void OnRepositoryPathChanged(string path)
        {
            HideSearchResults();
            base.OnRepositoryPathChanged(path);
        }
        private void ListViewMouseUpDelegate(object sender, MouseEventArgs args)
        {
            // Only right-clicks open the menu, and only when an item is selected, so Delete always
            // has a target.
            if (args.Button != MouseButton.Right)
            {
                return;
            }
            ListViewItem item = GetSelectedItem(_fileListView);
            if (item != null) _contextMenuItem.Show();
        }

        /// <summary>
        /// Delete an object from the repository
        /// </summary>
        private void DeleteObjectHandler(object sender, MenuItemClickEventArgs args)
        {
            ListViewItem item = GetSelectedItem(_fileListView);
            if (item == null)
            {
                return;
            }
            // The item's Tag holds its repository path string; for a newly created folder,
            // ListViewAfterEditDelegate sets that Tag after creation.
            ModelObject modelObject = RepositoryModel.Instance.GetObject(item.Tag as string);
            if (modelObject == null)
            {
                return;
            }
            try
            {
                // The row is removed only when the repository reports success. A false result
                // leaves the list unchanged without a message, and an exception shows an error
                // dialog instead.
                if (RepositoryModel.Instance.Repository.DataManager.DeleteModelObject(modelObject.GetViewPath()))
                {
                    _fileListView.Items.Remove(item);
                }
            }
            catch (Exception e)
            {
                new MessageDialog(MessageType.Error, Message.Format("Repository Error"),
                                                      Message.Format("Failed to delete object."), e.Message).ShowDialog(_hostDialog);
            }
        }

        private void NewFolderButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // The folder is created under the path shown in the path box; nothing happens if that
            // path resolves to no object.
            string currentPath = _repoFolderBox.Text;
            ModelObject folderObj = RepositoryModel.Instance.GetObject(currentPath);
            if (folderObj == null)
            {
                return;
            }
            // Both modify and create permission on the current folder are required; lacking either
            // one shows a warning and stops.
            if (!folderObj.HasPermission("modify") || !folderObj.HasPermission("create"))
            {
                new MessageDialog(MessageType.Warning, Message.Format("You do not have permission to create a folder under this directory.")).ShowDialog(_hostDialog);
                return;
            }

            // Detached so that adding and editing the placeholder does not run the inherited
            // selection logic; ListViewAfterEditDelegate attaches it again when editing ends.
            _fileListView.SelectedIndexChanged -= this.fileListView_SelectedIndexChanged;

            ListViewItem newFolderItem = new ListViewItem(DefaultFolderName);
            newFolderItem.Image = _folderImage;

            _fileListView.Items.Add(newFolderItem);
            // Labels are editable only for the length of this edit; the after-edit handler turns
            // editing off again.
            _fileListView.AreLabelsEditable = true;
            _fileListView.Refresh();

            newFolderItem.BeginEdit();
        }
        /// <summary>
        /// Ends the edit that NewFolderButtonDelegate started: it creates the folder in the
        /// repository, or removes the placeholder if the name exists already or creation fails.
        /// </summary>
        private void ListViewAfterEditDelegate(object sender, LabelEditEventArgs args)
        {
            int index = args.ItemIndex;
            ListView fileListView = sender as ListView;
            if (fileListView == null || index < 0)
            {
                return;
            }
            ListViewItem item = fileListView.Items[index];
            if (item == null)
            {
                return;
            }
            string newFolderName = args.Label;
            if (string.IsNullOrEmpty(newFolderName))
            {
                // An empty label falls back to the current item text, usually the placeholder
                // name.
                newFolderName = item.Text;
            }
            string path = _repoFolderBox.Text;
            // For example, path "/My Data/Projects" and name "Reports" give "/My
            // Data/Projects/Reports".
            string folderPath = path + "/" + newFolderName;
            Cursor.Current = Cursors.Wait;
            try
            {
                if (RepositoryModel.Instance.Repository.DoesFolderExist(folderPath))
                {
                    new MessageDialog(MessageType.Error,
                                                      Message.Format("Folder name already exists.")).ShowDialog(_hostDialog);
                    // On a duplicate name, the placeholder row is removed so that the list shows
                    // only folders that really exist.
                    fileListView.Items.Remove(item);
                }
                else
                {
                    //create folder
                    RepositoryModel.Instance.Repository.CreateFolder(path, newFolderName);
                    // The repository's cached listing for the parent is refreshed, and the Tag is
                    // set so that later deletes can look the folder up.
                    RepositoryModel.Instance.Repository.RefreshFolderItems(path);
                    item.Tag = folderPath;
                }
            }
            catch (Exception e)
            {
                new MessageDialog(MessageType.Error, Message.Format("Repository Error"),
                                                      Message.Format("Folder creation failed."), e.Message).ShowDialog(_hostDialog);
                fileListView.Items.Remove(item);
            }
            finally
            {
                // The wait cursor is cleared in finally, so it is reset on success, on a duplicate
                // name and on failure alike.
                Cursor.Current = Cursors.Default;
            }
            // This runs after every outcome, which returns the list to normal selection behaviour
            // with editing turned off.
            _fileListView.SelectedIndexChanged += this.fileListView_SelectedIndexChanged;
            _fileListView.AreLabelsEditable = false;
            _fileListView.Refresh();
        }

        private void HideSearchResults()
        {
            // Does nothing when results are already hidden, so the file list is never added to the
            // cell twice.
            if (SearchResultsVisible)
            {
                SearchResultsVisible = false;
                _centralPanel.Controls.Remove(_searchResultsPanel);
                _centralPanel.Controls.Add(_fileListView, 0, 0);
                _fileListView.Visible = true;
            }
        }

        
        private void ShowEkmSearchOptionsButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            
            // The menu is rebuilt on each click. Its items call the callbacks registered through
            // RegisterAdvancedSearchCallback and RegisterSavedQueriesCallback.
            ContextMenu searchContextMenu = new ContextMenu();
            MenuItem specificSearchItem = new MenuItem(Message.Format("Advanced Search..."));
            specificSearchItem.Clicked += EkmAdvancedSearchDelegate;
            searchContextMenu.Items.Add(specificSearchItem);

            specificSearchItem = new MenuItem(Message.Format("Saved Searches..."));
            specificSearchItem.Clicked += EkmSavedSearchesDelegate;
            searchContextMenu.Items.Add(specificSearchItem);

            // The button's panel-relative location is converted to screen coordinates, so the menu
            // opens over the button.
            searchContextMenu.Show(PointToGlobal(_ekmSearchMenuButton.Location));

        }

        /// <summary>
        /// Swaps the results panel out for the file list without checking SearchResultsVisible
        /// first.
        /// </summary>
        private void ShowEkmSearchCloseButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            _centralPanel.Controls.Remove(_searchResultsPanel);
            _centralPanel.Controls.Add(_fileListView, 0, 0);
            _fileListView.Visible = true;
            SearchResultsVisible = false;
        }

        private void EkmSimpleSearchFieldGotFocusDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // Clears the prompt only the first time focus arrives while it is showing, so text the
            // user typed is never wiped on refocus.
            if (this._ekmSimpleSearchFieldIsEmpty)
            {
                this._ekmSimpleSearchFieldIsEmpty = false;
                this._ekmSimpleSearchTextBox.Text = "";
                this._ekmSimpleSearchTextBox.Font = new Font(_ekmSimpleSearchTextBox.Font, FontStyle.Regular);
                this._ekmSimpleSearchTextBox.ForeColor = new Color((Byte)0, (Byte)0, (Byte)0);
            }
        }
        private void EkmSimpleSearchFieldLostFocusDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            // The prompt is restored only if the user leaves the box blank; any typed text stays.
            if (!this._ekmSimpleSearchFieldIsEmpty && this._ekmSimpleSearchTextBox.Text.Equals(""))
            {
                this._ekmSimpleSearchFieldIsEmpty = true;
                this._ekmSimpleSearchTextBox.Text = Message.Format("Search Repository");
                this._ekmSimpleSearchTextBox.Font = new Font(_ekmSimpleSearchTextBox.Font, FontStyle.Italic);
                this._ekmSimpleSearchTextBox.ForeColor = new Color((Byte)127, (Byte)127, (Byte)127);
            }
        }
        /// <summary>
        /// Enter runs a keyword search and shows the results, while Escape empties the box and
        /// returns to the file list; other keys are ignored.
        /// </summary>
        private void EkmSimpleSearchKeyPressDelegate(object sender, KeyEventArgs args)
        {
            if (args.KeyCode == Keys.Enter)
            {
                if (!RepositoryModel.Instance.IsConnectionOpen())
                {
                    new MessageDialog(MessageType.Error, Message.Format("Browse to a connection before starting a search.")).ShowDialog();
                    return;
                }
                Cursor.Current = Cursors.Wait;

                // Results from any earlier search are cleared, so only this search's hits are
                // listed.
                _searchListView.Items.Clear();

                List<string> searchScope = new List<string>();
                string parentPath = this._repoFolderBox.Text;
                // An empty or root path searches both top-level areas. Any other path limits the
                // search to that folder; for example, "/Shared Data/Reports" gives a one-entry
                // scope.
                if (string.IsNullOrEmpty(parentPath) || parentPath == "/")
                {
                    searchScope.Add("/My Data");
                    searchScope.Add("/Shared Data");
                }
                else
                {
                    searchScope.Add(parentPath);
                }
                // Each hit is a repository path. Its name comes from Path.GetFileName, its
                // location from the parent path with the data prefix removed, and its description
                // from the repository property.
                foreach (var searchResult in RepositoryModel.Instance.Repository.SearchForWbpzFilesByKeyword(this._ekmSimpleSearchTextBox.Text, searchScope))
                {
                    ListViewItem modelObjctItem = new ListViewItem(Path.GetFileName(searchResult));
                    modelObjctItem.Image = _archivedImage;
                    modelObjctItem.SubItems.Add(Repository.RemoveDataPrefix(Repository.GetParentPathFromPath(searchResult)));
                    modelObjctItem.SubItems.Add(RepositoryModel.Instance.Repository.GetDescriptionProperty(searchResult));
                    _searchListView.Items.Add(modelObjctItem);
                }
                // The file list is removed from the central cell and the results panel takes its
                // place.
                _centralPanel.Controls.Remove(_fileListView);
                _centralPanel.Controls.Add(_searchResultsPanel, 0, 0);

                _searchResultsPanel.Visible = true;

                SearchResultsVisible = true;

                Cursor.Current = Cursors.Default;
                return;
            }
            else if (args.KeyCode == Keys.Escape)
            {
                // The box is set to empty, not back to the prompt; the lost-focus handler restores
                // the prompt later if the box is still blank.
                _ekmSimpleSearchTextBox.Text = "";

                _centralPanel.Controls.Remove(_searchResultsPanel);
                _centralPanel.Controls.Add(_fileListView, 0, 0);

                _fileListView.Visible = true;

                SearchResultsVisible = false;

                return;
            }
        }
        /// <summary>
        /// Set by RegisterAdvancedSearchCallback and invoked when "Advanced Search..." is chosen;
        /// the saved-search callback below works the same way.
        /// </summary>
        SimpleDelegate ShowAdvancedSearchDelegate;
        private void EkmAdvancedSearchDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            ShowAdvancedSearchDelegate.Invoke();
        }
        SimpleDelegate ShowSavedSearchesDelegate;
        private void EkmSavedSearchesDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            ShowSavedSearchesDelegate.Invoke();
        }


        private void SearchListViewDoubleClickedDelegate(object sender, MouseEventArgs args)
        {
            OpenSelectedSearchItem();
        }
        /// <summary>
        /// Acts only when exactly one hit is selected.
        /// </summary>
        internal void OpenSelectedSearchItem()
        {
            if (_searchListView.SelectedItems == null ||
                _searchListView.SelectedItems.Count != 1)
            {
                return;
            }
            ListViewItem searchResultItem = _searchListView.SelectedItems[0];

            // The path is rebuilt from the displayed location and name; for example, "/Shared
            // Data/Reports" and "Study1" give "/Shared Data/Reports/Study1". The data prefix was
            // removed from the location when the row was filled.
            string path = searchResultItem.SubItems[1].Text + '/' + searchResultItem.Text;
            OnFileOpened(path);

        }
        /// <summary>
        /// Copies the selected hit's name into the inherited file name box; an empty selection
        /// leaves the box as it was.
        /// </summary>
        private void SearchListViewClickedDelegate(object sender, ListViewSelectedIndexChangedEventArgs args)
        {
            ListView listView = sender as ListView;
            if (listView == null)
            {
                return;
            }
            ListView.SelectedListViewItemCollection selectedItems = listView.SelectedItems;
            if (selectedItems.Count < 1)
            {
                return;
            }
            ListViewItem item = selectedItems[0];
            if (item == null)
            {
                return;
            }
            FileNameTextBox.Text = item.Text;
        }

        internal void RegisterAdvancedSearchCallback(SimpleDelegate simpleDelegate)
        {
            ShowAdvancedSearchDelegate = simpleDelegate;
        }

        internal void RegisterSavedQueriesCallback(SimpleDelegate simpleDelegate)
        {
            ShowSavedSearchesDelegate = simpleDelegate;
        }

        /// <summary>
        /// Lists the hits of a stored search, named by savedSearchName and found by its public or
        /// private flag. The current folder plays no part, unlike in the keyword search.
        /// </summary>
        public void PerformSavedSearch(bool isPublic, string savedSearchName)
        {
            if (!RepositoryModel.Instance.IsConnectionOpen())
            {
                new MessageDialog(MessageType.Error, Message.Format("Browse to a connection before starting a search.")).ShowDialog();
                return;
            }
            Cursor.Current = Cursors.Wait;
            
            _searchListView.Items.Clear();

            // Rows are filled exactly as in the keyword search: name, location without the data
            // prefix, and description.
            foreach (var searchResult in RepositoryModel.Instance.Repository.SearchForWbpzFilesBySavedSearch(isPublic, savedSearchName))
            {
                ListViewItem modelObjctItem = new ListViewItem(Path.GetFileName(searchResult));
                modelObjctItem.Image = _archivedImage;
                modelObjctItem.SubItems.Add(Repository.RemoveDataPrefix(Repository.GetParentPathFromPath(searchResult)));
                modelObjctItem.SubItems.Add(RepositoryModel.Instance.Repository.GetDescriptionProperty(searchResult));
                _searchListView.Items.Add(modelObjctItem);
            }
            _centralPanel.Controls.Remove(_fileListView);
            _centralPanel.Controls.Add(_searchResultsPanel, 0, 0);

            _searchResultsPanel.Visible = true;

            SearchResultsVisible = true;
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// An empty parentPath searches "/My Data" and then "/Shared Data", listing the hits in
        /// that order. Any other value searches only that path, and the remaining filters are
        /// passed through unchanged.
        /// </summary>
        public void PerformAdvancedSearch(string parentPath, string nameContains, string contentContains,
                                          int dateSearchType, DateTime startDate, DateTime endDate,
                                          int userSearchType, string userId, string analysisType)
        {
            if (!RepositoryModel.Instance.IsConnectionOpen())
            {
                new MessageDialog(MessageType.Error, Message.Format("Browse to a connection before starting a search.")).ShowDialog();
                return;
            }
            Cursor.Current = Cursors.Wait;
            
            _searchListView.Items.Clear();
            // Collects the hit paths from one or two repository searches before any rows are
            // built.
            List<string> springData = new List<string>();

            if (string.IsNullOrEmpty(parentPath))
            {
                springData.AddRange(RepositoryModel.Instance.Repository.SearchForWbpzFiles("/My Data", nameContains, contentContains, dateSearchType, startDate,
                                                                                           endDate, userSearchType, userId, analysisType));
                springData.AddRange(RepositoryModel.Instance.Repository.SearchForWbpzFiles("/Shared Data", nameContains, contentContains, dateSearchType, startDate,
                                                                                           endDate, userSearchType, userId, analysisType));
            }
            else
            {
                springData.AddRange(RepositoryModel.Instance.Repository.SearchForWbpzFiles(parentPath, nameContains, contentContains, dateSearchType, startDate,
                                                                                           endDate, userSearchType, userId, analysisType));   
            }

            foreach (var data in springData)
            {
                ListViewItem modelObjctItem = new ListViewItem(Path.GetFileName(data));
                modelObjctItem.Image = _archivedImage;
                modelObjctItem.SubItems.Add(Repository.RemoveDataPrefix(Repository.GetParentPathFromPath(data)));
                modelObjctItem.SubItems.Add(RepositoryModel.Instance.Repository.GetDescriptionProperty(data));
                _searchListView.Items.Add(modelObjctItem);
            }
            // The file list is swapped for the results panel as in the other searches, and the
            // wait cursor is cleared afterwards.
            _centralPanel.Controls.Remove(_fileListView);
            _centralPanel.Controls.Add(_searchResultsPanel, 0, 0);

            _searchResultsPanel.Visible = true;
            SearchResultsVisible = true;
            Cursor.Current = Cursors.Default;

        }

    }
}
