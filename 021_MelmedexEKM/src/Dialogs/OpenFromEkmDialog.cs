/*
 * Shows a modal dialog for picking files from the connected repository, plus a local destination
 * folder, and keeps one lazily created instance for reuse. The constructor stacks three parts in a
 * table layout: a repository browsing panel, a row for the file name and filter, and a row for the
 * folder and buttons. It wires callbacks so the browsing panel can open either the advanced search
 * panel or the saved searches panel in an extra column. Two flags track which side panel is
 * showing, so only one shows at a time, and each switch moves the dialog width by
 * SEARCH_PANEL_WIDTH. Opening a file fills Files and sets DialogResult OK, and the caller reads
 * Files and LocalPath after ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.Preference.Queries;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;
using Melmedex.EKM.Models;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Utilities;
using Melmedex.Utilities.Sdk;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;
using UIManager = Melmedex.UI.UIManager;

namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// A browser for opening EKM content view.
    /// </summary>
    internal class OpenFromEkmDialog : Dialog
    {
        /// <summary>
        /// Gets the instance of this dialog.
        /// </summary>
        [Published]
        public static OpenFromEkmDialog Instance
        {
            // Builds the dialog on first access, and later calls return the same object. Field
            // state therefore carries over between showings, including Files, the folder list and
            // the side panel flags.
            get
            {
                if ( _instance == null )
                {
                    _instance = new OpenFromEkmDialog();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Gets the currently select local folder.
        /// </summary>
        public string LocalPath
        {
            get
            {
                // Returns the combo box text as it stands. The box is editable, so this can be
                // typed text rather than one of the added items.
                return _localFolderBox.Text;
            }
        }

        /// <summary>
        /// Gets the list of selected files.
        /// </summary>
        public List<string> Files { get; private set; }

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        public OpenFromEkmDialog()
        {
            // Files starts empty and changes only when something is opened. A cancel keeps the
            // list from the last successful open.
            Files = new List<string>();
            Text = Message.Format( "Open from Repository" );
            Width = DIALOGWIDTH;
            MinimizeBox = false;
            MaximizeBox = false;
            _basePanel = new TableLayoutPanel();
            SetControl( _basePanel );
            _basePanel.Columns.Add( TableLayoutSizeType.Relative, 70 );

            Button button;

            // Starting height is one and a half line heights, which is 45 with LINEHEIGHT 30. Each
            // row added below adds its own height to this total.
            int dialogHeight = LINEHEIGHT + LINEHEIGHT / 2;

            // Browse button size gives us a clue on the min button width;
            SizeF size = Graphics.MeasureStringWithNonspecificGraphics( "BrowseBBB", Font );
            // Widens the measured text by 20 percent. Every button column uses this width, and the
            // filter column uses four times it.
            int minButtonWidth = (int)( size.Width * 1.2 );

            // 'Project Location' string
            string projectLocationLabel = Message.Format( "Project Location:" );
            SizeF projectLocationSize = Graphics.MeasureStringWithNonspecificGraphics( projectLocationLabel, Font );
            // Both label columns use this width, so the file name row and the folder row line up.
            int projectLocationWidth = (int)( projectLocationSize.Width * 1.2 );

            // This row is relative, so the repository panel gets whatever height the fixed rows
            // below leave over.
            _basePanel.Rows.Add( TableLayoutSizeType.Relative, 100 );
            // Create the repository panel.
            _repositoryPanel = new EkmRepositoryPanel( this, false, true );
            dialogHeight += _repositoryPanel.Height;
            _repositoryPanel.RegisterAdvancedSearchCallback( ShowAdvancedSearchDelegate );
            _repositoryPanel.RegisterSavedQueriesCallback( ShowSavedSearchesDelegate );
            // At the default width this is 720 - 256 - 80 - 48 = 336 pixels.
            _repositoryPanel.FileListHeader.Width = DIALOGWIDTH - 256 - 80 - 48;
            // The arguments are row then column, so Rows.Count - 1 places the panel in the row
            // just added.
            _basePanel.Controls.Add( _repositoryPanel, _basePanel.Rows.Count - 1, 0 );

            // Advanced Search Panel
            _ekmAdvancedSearchPanel = new EkmAdvancedSearchPanel();
            // The side panels are built once here but enter the layout only when shown. Their
            // callbacks send searches and close requests back to this dialog.
            _ekmAdvancedSearchPanel.RegisterAdvancedSearchCallback( PerformAdvancedSearchDelegate );
            _ekmAdvancedSearchPanel.RegisterCloseAdvancedSearchCallback( HideAdvancedSearchDelegate );

            // Saved Searches Panel
            _ekmSavedSearchesPanel = new EkmSavedSearchesPanel();
            _ekmSavedSearchesPanel.RegisterRunSavedSearchCallback( PerformSavedSearchDelegate );
            _ekmSavedSearchesPanel.RegisterCloseSavedSearchesCallback( HideSavedSearchesDelegate );

            // Create control for displaying file path.
            TableLayoutPanel filepathPanel = new TableLayoutPanel();
            filepathPanel.Rows.Add( TableLayoutSizeType.Relative, 100 );

            // Add the Label
            filepathPanel.Columns.Add( TableLayoutSizeType.Absolute, projectLocationWidth );
            Label filenameLabel = new Label( Message.Format( "File Name:" ) );
            filenameLabel.Alignment = Alignment.MiddleLeft;
            filepathPanel.Controls.Add( filenameLabel, 0, filepathPanel.Columns.Count - 1 );

            // Add the file name box
            filepathPanel.Columns.Add( TableLayoutSizeType.Relative, 100 );
            // The text box and the filter combo belong to the repository panel; this row only
            // hosts them.
            filepathPanel.Controls.Add( _repositoryPanel.FileNameTextBox, 0, filepathPanel.Columns.Count - 1 );

            // Add the filter menu.
            filepathPanel.Columns.Add( TableLayoutSizeType.Absolute, minButtonWidth * 4 );
            // The string alternates display names and patterns, which gives three filters: index 0
            // is the .wbpz archive, 1 is all files and 2 is Folder.
            // repositoryPanel_FileFilterChanged and OpenButtonDelegate compare against these
            // indices.
            _repositoryPanel.SetFileTypes( @"Workbench Project Archive (*.wbpz)|*.wbpz|All Files (*.*)|*.*|Folder|(\d+)\.(\d+)\.(\d+)(\.\d+)*", 0 );

            filepathPanel.Controls.Add( _repositoryPanel.FileFilterComboBox, 0, filepathPanel.Columns.Count - 1 );

            _basePanel.Rows.Add( TableLayoutSizeType.Absolute, LINEHEIGHT );
            _basePanel.Controls.Add( filepathPanel, _basePanel.Rows.Count - 1, 0 );
            dialogHeight += LINEHEIGHT;

            // Create the control for displaying local folder.
            TableLayoutPanel folderPanel = new TableLayoutPanel();
            folderPanel.Rows.Add( TableLayoutSizeType.Relative, 100f );

            // Add the Label
            folderPanel.Columns.Add( TableLayoutSizeType.Absolute, projectLocationWidth );
            Label label = new Label( projectLocationLabel );
            label.Alignment = Alignment.MiddleLeft;
            folderPanel.Controls.Add( label, 0, folderPanel.Columns.Count - 1 );

            // Add the combobox
            folderPanel.Columns.Add( TableLayoutSizeType.Relative, 100f );
            _localFolderBox = new FolderComboBox();
            _localFolderBox.IsTextEditable = true;
            folderPanel.Controls.Add( _localFolderBox, 0, folderPanel.Columns.Count - 1 );

            folderPanel.Columns.Add( TableLayoutSizeType.Absolute, minButtonWidth );
            _browseButton = new Button( Message.Format( "Browse..." ) );
            folderPanel.Controls.Add( _browseButton, 0, folderPanel.Columns.Count - 1 );
            _browseButton.Click += BrowseButtonDelegate;
            _browseButton.KeyDown += KeyDownDelegate;

            // Add the buttons.
            folderPanel.Columns.Add( TableLayoutSizeType.Absolute, minButtonWidth );
            // Two columns are added but the Open button goes only into the last one. Column 3
            // stays empty as a spacer between Browse and Open.
            folderPanel.Columns.Add( TableLayoutSizeType.Absolute, minButtonWidth );
            button = new Button( Message.Format( "Open" ) );
            folderPanel.Controls.Add( button, 0, folderPanel.Columns.Count - 1 );
            button.Click += OpenButtonDelegate;
            button.KeyDown += KeyDownDelegate;
            _openButton = button;

            folderPanel.Columns.Add( TableLayoutSizeType.Absolute, minButtonWidth );
            button = new Button( Message.Format( "&Cancel" ) );
            folderPanel.Controls.Add( button, 0, folderPanel.Columns.Count - 1 );
            button.Click += CancelButtonDelegate;
            button.KeyDown += KeyDownDelegate;
            _basePanel.Rows.Add( TableLayoutSizeType.Absolute, LINEHEIGHT );
            _basePanel.Controls.Add( folderPanel, _basePanel.Rows.Count - 1, 0 );
            dialogHeight += LINEHEIGHT;
            CancelButton = button;

            // Bottom margin row of 8 pixels. The final height is 45 plus the repository panel
            // height, plus 30 + 30 + 8.
            _basePanel.Rows.Add( TableLayoutSizeType.Absolute, MARGIN * 2 );
            dialogHeight += MARGIN * 2;

            // Ensure it doesn't get smaller than it needs to in order to show the buttons.
            Height = dialogHeight;

            _repositoryPanel.FileOpened += RepositoryPanel_ItemOpened;
            _repositoryPanel.FileFilterChanged += repositoryPanel_FileFilterChanged;
        }

        /// <summary>
        /// Sets the initial folder location.
        /// </summary>        
        /// <param name="folder">The folder.</param>
        public void SetInitialFolder( string folder )
        {
            // Seeds the list only while it is empty. Once a folder has been added, for example by
            // browsing, later calls leave the list unchanged.
            if ( _localFolderBox.Items.Count == 0 )
            {
                _localFolderBox.AddItem( folder );
            }
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <returns>A combination of the DialogResult values.</returns>
        public new DialogResult ShowDialog()
        {
            // The title is rebuilt on each showing because the connection name is read fresh from
            // the model.
            Text = Message.Format( "Open from Repository: " ) + RepositoryModel.Instance.ConnectionName;
            _repositoryPanel.Refresh();
            if ( _savedSearchesVisible ) // may have run another saved search, so we need to refresh to see it on the list
            {
                _ekmSavedSearchesPanel.Refill();
            }

            // Parents the dialog to the main window only when the manager, the main window and its
            // native window all exist. Otherwise the dialog is shown without an owner.
            if ( !( UIManager.Instance == null || UIManager.Instance.MainWindow == null || UIManager.Instance.MainWindow.Window == null ) )
            {
                return base.ShowDialog( UIManager.Instance.MainWindow.Window );
            }
            return base.ShowDialog();
        }

        /// <summary>
        /// Reports only the advanced search flag; it says nothing about the saved searches panel.
        /// </summary>
        public bool IsAdvancedSearchVisible()
        {
            return _advancedSearchVisible;
        }

        /// <summary>
        /// Both side panels use one extra column at the end of _basePanel. A showing saved searches
        /// panel is removed first and the dialog narrowed, then the advanced panel is added. If the
        /// advanced panel is already open nothing is added, so repeated calls never stack columns.
        /// Example: at 936 wide with saved searches open, the width goes to 720 and then back to
        /// 936.
        /// </summary>
        public void ShowAdvancedSearchDelegate()
        {
            if ( _savedSearchesVisible )
            {
                _savedSearchesVisible = false;
                Width -= SEARCH_PANEL_WIDTH;
                _basePanel.Controls.Remove( _ekmSavedSearchesPanel );
                _basePanel.Columns.RemoveAt( _basePanel.Columns.Count - 1 );
            }
            if ( !_savedSearchesVisible && ! _advancedSearchVisible )
            {                
                _advancedSearchVisible = true;
                _basePanel.Columns.Add( TableLayoutSizeType.Relative, 30 );
                _basePanel.Controls.Add( _ekmAdvancedSearchPanel, 0, _basePanel.Columns.Count - 1, 2, 1 );
                _ekmAdvancedSearchPanel.Visible = true;
                this.Width += SEARCH_PANEL_WIDTH;
            }

            // On Unix only, the base panel is hidden and shown again after the column change.
            if ( ApplicationConfiguration.DefaultConfiguration.IsUnix )
            {
                _basePanel.Visible = false;
                _basePanel.Visible = true;
            }
        }

        /// <summary>
        /// Does nothing while saved searches show, because the last column then belongs to that
        /// panel.
        /// </summary>
        public void HideAdvancedSearchDelegate()
        {
            if ( !_savedSearchesVisible && _advancedSearchVisible )
            {
                _advancedSearchVisible = false;
                Width -= SEARCH_PANEL_WIDTH;
                _basePanel.Controls.Remove( _ekmAdvancedSearchPanel );
                _basePanel.Columns.RemoveAt( _basePanel.Columns.Count - 1 );
            }
        }

        /// <summary>
        /// Does nothing while advanced search shows, for the same reason as
        /// HideAdvancedSearchDelegate.
        /// </summary>
        public void HideSavedSearchesDelegate()
        {
            if ( ! _advancedSearchVisible && _savedSearchesVisible )
            {
                _savedSearchesVisible = false;
                Width -= SEARCH_PANEL_WIDTH;
                _basePanel.Controls.Remove( _ekmSavedSearchesPanel );
                _basePanel.Columns.RemoveAt( _basePanel.Columns.Count - 1 );
            }
        }

        /// <summary>
        /// Mirrors ShowAdvancedSearchDelegate. Refill runs here only when the panel is newly added;
        /// ShowDialog refills it on each showing while it stays visible.
        /// </summary>
        public void ShowSavedSearchesDelegate()
        {
            if ( _advancedSearchVisible )
            {
                _advancedSearchVisible = false;
                Width -= SEARCH_PANEL_WIDTH;
                _basePanel.Controls.Remove( _ekmAdvancedSearchPanel );
                _basePanel.Columns.RemoveAt( _basePanel.Columns.Count - 1 );
            }            
            if ( !_advancedSearchVisible && ! _savedSearchesVisible )
            {
                _savedSearchesVisible = true;
                _basePanel.Columns.Add( TableLayoutSizeType.Relative, 30 );
                _basePanel.Controls.Add( _ekmSavedSearchesPanel, 0, _basePanel.Columns.Count - 1, 2, 1 );
                _ekmSavedSearchesPanel.Visible = true;
                this.Width += SEARCH_PANEL_WIDTH;
                _ekmSavedSearchesPanel.Refill();
            }

            if ( ApplicationConfiguration.DefaultConfiguration.IsUnix )
            {
                _basePanel.Visible = false;
                _basePanel.Visible = true;
            }
        }

        public void PerformSavedSearchDelegate( bool isPublic, string savedSearchName )
        {
            // A saved search needs an open connection; otherwise an error is shown and nothing
            // runs. Advanced search has no such check.
            if ( !RepositoryModel.Instance.IsConnectionOpen() )
            {
                MessageDialog dialog = new MessageDialog( MessageType.Error,
                    Message.Format( "Browse to a connection before starting a search." ) );
                dialog.ShowDialog();
                return;
            }
            _repositoryPanel.PerformSavedSearch( isPublic, savedSearchName );
        }

        public void PerformAdvancedSearchDelegate()
        {
            // The search is scoped to the repository folder currently being browsed.
            string searchBuilderPath = _repositoryPanel.RepositoryFolder;
            // MinValue and MaxValue leave a side of the range open when its box is blank or null.
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;
            try
            {
                if ( _ekmAdvancedSearchPanel.SearchStartDate != null && !_ekmAdvancedSearchPanel.SearchStartDate.Equals( "" ) )
                {
                    // DateTime.Parse reads the text using the current culture.
                    startDate = DateTime.Parse( _ekmAdvancedSearchPanel.SearchStartDate );
                }
            }
            catch
            {
                // A bad date only shows an error, and the search still runs with that side left
                // open. For example, a start of "abc" with a blank end searches all dates.
                new MessageDialog( MessageType.Error, Message.Format( "The date is not in a valid format: {0}",
                    _ekmAdvancedSearchPanel.SearchStartDate ) ).ShowDialog();
            }
            try
            {
                if ( _ekmAdvancedSearchPanel.SearchEndDate != null && !_ekmAdvancedSearchPanel.SearchEndDate.Equals( "" ) )
                {
                    endDate = DateTime.Parse( _ekmAdvancedSearchPanel.SearchEndDate );
                }
            }
            catch
            {
                new MessageDialog( MessageType.Error, Message.Format( "The date is not in a valid format: {0}",
                    _ekmAdvancedSearchPanel.SearchEndDate ) ).ShowDialog();
            }
            _repositoryPanel.PerformAdvancedSearch( searchBuilderPath,
                _ekmAdvancedSearchPanel.SearchFileName, _ekmAdvancedSearchPanel.SearchContent,
                _ekmAdvancedSearchPanel.SearchDateType,
                startDate, endDate, _ekmAdvancedSearchPanel.SearchUserType, _ekmAdvancedSearchPanel.SearchUser,
                _ekmAdvancedSearchPanel.SearchAnalysisType );
        }

        /// <summary>
        /// An item opened from the panel replaces Files with that single path. It sets DialogResult
        /// OK without calling Close, unlike the Open button.
        /// </summary>
        private void RepositoryPanel_ItemOpened( object sender, TextEventArgs args )
        {
            Files.Clear();
            Files.Add( args.Text );
            DialogResult = DialogResult.OK;
        }

        private void repositoryPanel_FileFilterChanged( object sender, System.EventArgs e )
        {
            // Index 0 is the .wbpz filter, which gives single selection and enables the local
            // folder controls. Any other filter allows multi-selection and disables them, and
            // LocalPath then keeps whatever text it had.
            if ( _repositoryPanel.FileFilterComboBox.SelectedIndex == 0 )
            {
                _repositoryPanel.SetMultiFileSelect( false );
                _localFolderBox.Enabled = true;
                _browseButton.Enabled = true;
            }
            else
            {
                _repositoryPanel.SetMultiFileSelect( true );
                _localFolderBox.Enabled = false;
                _browseButton.Enabled = false;
            }
        }

        private void BrowseButtonDelegate( object sender, EventArgs args )
        {
            string directory;
            string folder = string.Empty;
            // Starts from the combo box text, or from the ProjectPermanentFilesFolder preference
            // when there is no box. The path is expanded before the browser opens.
            if ( _localFolderBox != null )
            {
                folder = _localFolderBox.Text;
            }
            else
            {
                folder = (string)GetPreferenceValueQuery.InvokeAndWait( CurrentContext.AsQueryContext, "ProjectPermanentFilesFolder" );
            }
            folder = ApplicationConfiguration.DefaultConfiguration.PathExpander.Expand( folder );

            DialogResult browse = FolderBrowserDialog.ShowFolderBrowserDialog( null, folder, out directory );
            if ( DialogResult.OK == browse )
            {
                // The chosen folder is added as an item. A browse that does not return OK leaves
                // the list unchanged.
                _localFolderBox.AddItem( directory );
            }
        }

        private void OpenButtonDelegate( object sender, EventArgs args )
        {
            // While search results show, Open hands off to the panel and leaves Files and
            // DialogResult untouched.
            if ( _repositoryPanel.SearchResultsVisible )
            {
                _repositoryPanel.OpenSelectedSearchItem();
                return;
            }

            List<string> files = _repositoryPanel.GetFiles();
            if ( files.Count <= 0 )
            {
                // An empty selection does nothing, and the dialog stays open.
                return; // no files to open
            }
            // a single folder is entered unless the filter is "Folder"
            if ( files.Count == 1 )
            {
                // A path the model does not know aborts silently. A single container navigates
                // into that folder instead of being returned, unless filter index 2 (Folder) is
                // selected, in which case the folder itself is returned.
                com.melmedex.ingress.connector.model.ModelObject selected = RepositoryModel.Instance.GetObject( files[ 0 ] );
                if ( selected == null )
                {
                    return;
                }
                if ( selected.IsContainer() && _repositoryPanel.FileFilterComboBox.SelectedIndex != 2 )
                {
                    _repositoryPanel.SetRepositoryFolder( files[ 0 ] );
                    return;
                }
            }

            // Two or more selections are returned as they are, with no container check.
            Files.Clear();
            Files.AddRange( files );
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelButtonDelegate( object sender, EventArgs args )
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Escape pressed on any of the three buttons sets the result to Cancel.
        /// </summary>
        private void KeyDownDelegate( object sender, KeyEventArgs args )
        {
            if ( args.KeyCode == Keys.Escape )
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Runs the Open logic on Enter. OpenButtonDelegate ignores both of its arguments, so nulls
        /// are passed.
        /// </summary>
        private void EnterKeyDownDelegagte( object sender, KeyEventArgs args )
        {
            if ( args.KeyCode == Keys.Enter )
            {
                OpenButtonDelegate( null, null );
            }
        }

        #region Member Fields
        private static OpenFromEkmDialog _instance;
        private TableLayoutPanel _basePanel;
        private EkmRepositoryPanel _repositoryPanel;
        private EkmAdvancedSearchPanel _ekmAdvancedSearchPanel;
        private EkmSavedSearchesPanel _ekmSavedSearchesPanel;
        private FolderComboBox _localFolderBox;
        /// <summary>
        /// At most one of these two flags is true at a time. The show and hide methods keep that
        /// rule, so _basePanel has either one extra column or none.
        /// </summary>
        private bool _advancedSearchVisible;
        private bool _savedSearchesVisible;
        private Button _openButton;
        private Button _browseButton;
        /// <summary>
        /// Layout sizes in pixels. DIALOGWIDTH also sets the width of the file list header.
        /// </summary>
        private int DIALOGWIDTH = 720;
        private int LINEHEIGHT = 30;
        private int MARGIN = 4;
        /// <summary>
        /// The amount the dialog widens while a side panel shows, and narrows when it closes.
        /// </summary>
        private int SEARCH_PANEL_WIDTH = 216;          
        #endregion
    }
}
