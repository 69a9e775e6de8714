/*
 * Lets the user browse folders of a repository, filter the listing by file type and pick one or
 * more file names. The folder box, the up and refresh buttons, double-clicks on folders and
 * SetRepositoryFolder all lead into OnRepositoryPathChanged. That method refills the list view
 * through RepositoryPanel.Open, using the regex stored under _currentType. Selecting list items
 * writes their names into FileNameTextBox, and GetFiles turns that text back into full paths under
 * the current folder. SetFileTypes has to run before any path change, because the refill looks up
 * _fileFilters[_currentType]; a null or unknown key throws, and the error is shown in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Melmedex.Core.Locale;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;

using UiToolkit = Melmedex.UI.Toolkit;
using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.EKM.Dialogs
{
  /// <summary>
  /// Defines a widget for browsing files in a database-backed filesystem and choosing file names.
  /// </summary>
  public class FileTableLayoutPanel : UiToolkit.TableLayoutPanel
  {
    #region Members -- Interface
    /// <summary>
    /// Raised when a file is opened.
    /// </summary>
    public event EventHandler<TextEventArgs> FileOpened;

    /// <summary>
    /// Raised when the repository path changes and the file list has been refilled.
    /// </summary>
    public event EventHandler RepositoryPathChanged;

    /// <summary>
    /// Raised when the file filter changes.
    /// </summary>
    public event EventHandler FileFilterChanged;

    /// <summary>
    /// Gets the TextBox for displaying the selected file name.
    /// </summary>
    public UiToolkit.TextBox FileNameTextBox { get; private set; }

    /// <summary>
    /// Gets the ComboBox for choosing the file filter.
    /// </summary>
    public UiToolkit.ComboBox FileFilterComboBox { get; private set; }

    /// <summary>
    /// Gets the current repository path from the folder chooser.
    /// </summary>
    public string RepositoryFolder { get { return _repoFolderBox.Text; } }

    /// <summary>
    /// Gets the ListView column header for the file name.
    /// </summary>
    public UiToolkit.ListViewColumnHeader FileListHeader { get; private set; }
    #endregion

    #region Members -- Internal
    // Widgets
    protected UiToolkit.Button _upButton = new UiToolkit.Button();
    protected UiToolkit.Button _refreshButton = new UiToolkit.Button();
    protected UiToolkit.ListView _fileListView = new UiToolkit.ListView();
    protected FolderComboBox _repoFolderBox;

    // State
    protected string _currentType;
    /// <summary>
    /// Maps each filter label from SetFileTypes to a regex built from its wildcard pattern. The
    /// keys also fill FileFilterComboBox.
    /// </summary>
    protected Dictionary<string, Regex> _fileFilters = new Dictionary<string, Regex>();

    #endregion

    #region Constructors/Destructor
    protected FileTableLayoutPanel()
    {
      FileNameTextBox = new UiToolkit.TextBox();
      _repoFolderBox = new FolderComboBox();
      _repoFolderBox.EditTextFinalized += repoFolderBox_EditTextFinalized;
      _repoFolderBox.SelectionChanged += repoFolderBox_SelectionChanged;
      _repoFolderBox.IsTextEditable = true;

      _upButton = new UiToolkit.Button(Addin.Images["upfolder"]);
      _upButton.ToolTipText = Message.Format("Up One Folder");
      _upButton.Click += upButton_Click;

      _refreshButton = new UiToolkit.Button(Addin.Images["refresh"]);
      _refreshButton.ToolTipText = Message.Format("Refresh File Display");
      _refreshButton.Click += refreshButton_Click;

      _fileListView = new UiToolkit.ListView();
      _fileListView.IsHeaderClickable = false;
      _fileListView.IsMultiSelectable = false;
      _fileListView.AreLabelsEditable = false;
      _fileListView.ContextMenuEventsEnabled = true;
      // FileListHeader is reassigned for each column. The Name and Version widths are set through
      // it first, and it ends up holding the last column added, Status.
      FileListHeader = _fileListView.Columns.Add(Message.Format("Name"));
      FileListHeader.Width = 256;
      FileListHeader = _fileListView.Columns.Add(Message.Format("Version"));
      FileListHeader.Width = 80;
      FileListHeader = _fileListView.Columns.Add(Message.Format("Status"));
      _fileListView.SelectedIndexChanged += fileListView_SelectedIndexChanged;
      _fileListView.MouseDoubleClick += fileListView_DoubleClick;

      FileFilterComboBox = new UiToolkit.ComboBox();
      FileFilterComboBox.SelectionChanged += fileTypeBox_SelectionChanged;
    }

    private void repoFolderBox_EditTextFinalized(object sender, UiToolkit.TextBoxTextFinalizedEventArgs args)
    {
      // NOTE: Setting the _repoFolderBox.Text here in fact resets it to the old value.
      OnRepositoryPathChanged(args.Text);
    }

    private void repoFolderBox_SelectionChanged(object sender, UiToolkit.ComboBoxSelectionChangedEventArgs args)
    {
      // A negative index means no list entry was chosen, so there is no folder to load.
      if (args.Index < 0) return;

      UiToolkit.ComboBox box = sender as UiToolkit.ComboBox;
      if (box == null) return;

      OnRepositoryPathChanged(box.Text);
    }

    private void upButton_Click(object sender, UiToolkit.EventArgs args)
    {
      string path = _repoFolderBox.Text;
      // For example, "/a/b" gives slash = 2 and moves to "/a". "/a" gives slash = 0, and a path
      // with no slash gives -1; both of these go to "/".
      int slash = path.LastIndexOf('/');
      if (slash <= 0)
      {
        // We are in the root.
        SetRepositoryFolder("/");
        return;
      }
      SetRepositoryFolder(path.Substring(0, slash));
    }

    private void refreshButton_Click(object sender, UiToolkit.EventArgs args)
    {
      try
      {
        // A failed refresh is ignored, so the list is still reloaded from the current folder
        // below.
        RepositoryModel.Instance.Repository.RefreshFolderItems(_repoFolderBox.Text);
      }
      catch
      {
        /* Do nothing */
      }
      OnRepositoryPathChanged(_repoFolderBox.Text);
    }

    private void fileListView_DoubleClick(object sender, UiToolkit.MouseEventArgs args)
    {
      // Both navigation and opening need a live connection. Folders are entered in place, and only
      // non-container objects raise FileOpened.
      if (!GuiUtility.ValidateAndShowConnectionDialog()) return;

      com.melmedex.ingress.connector.model.ModelObject model = GetSelectedObject(_fileListView);
      if (model == null) return;

      if (model.IsContainer())
      {
        // Change into folder.
        SetRepositoryFolder(model.GetViewPath());
        return;
      }

      // For now, only recognize selection events on files.
      OnFileOpened(model.GetViewPath());
    }

    protected void fileListView_SelectedIndexChanged(object sender, UiToolkit.ListViewSelectedIndexChangedEventArgs args)
    {
      UiToolkit.ListView.SelectedListViewItemCollection items = _fileListView.SelectedItems;
      if (items == null || items.Count < 1)
      {
        FileNameTextBox.Text = string.Empty;
        return;
      }

      if (items.Count == 1)
      {
        FileNameTextBox.Text = items[0].Text;
        return;
      }

      // With several items selected, each name is quoted and followed by a space, e.g. "a.pdf"
      // "b.pdf". ParseFiles reverses this in GetFiles.
      StringBuilder sb = new StringBuilder();
      foreach (UiToolkit.ListViewItem item in items)
      {
        sb.Append("\"" + item.Text + "\" ");
      }
      FileNameTextBox.Text = sb.ToString();
    }

    private void fileTypeBox_SelectionChanged(object sender, UiToolkit.ComboBoxSelectionChangedEventArgs args)
    {
      UiToolkit.ComboBox box = sender as UiToolkit.ComboBox;
      if (box == null) return;
      OnFileTypeSelectionChanged(box.SelectedText);
    }


    /// <summary>
    /// Parse an Melmedex-style file filter string e.g. "PDF|*.pdf|Text|*.txt|"
    /// </summary>
    /// <param name="fileTypes"></param>
    internal void SetFileTypes(string fileTypes, int defaultFileTypeIndex)
    {
      const RegexOptions opts = RegexOptions.Compiled;

      // Empty input, or input with fewer than two tokens, returns before Clear, so the previous
      // filters and combo items stay.
      if (string.IsNullOrEmpty(fileTypes)) return;

      string[] tokens = fileTypes.Split('|');
      int count = tokens.Length;
      if (count < 2) return;

      _fileFilters.Clear();
      int index = defaultFileTypeIndex;
      string selection = tokens[0];
      // Tokens are read in label/pattern pairs, and i advances twice per pass.
      // "PDF|*.pdf|Text|*.txt|" splits into 5 tokens. Pass one reads i=0 and i=1, pass two reads
      // i=2 and i=3, and at i=4 the test 5<5 fails, so the trailing empty token is skipped.
      for (int i = 0; i + 1 < count; i++)
      {
        string pattern;
        string filter = tokens[i++];

        // Must support semicolon-separated extensions as well.
        pattern = tokens[i].Replace(';', '|');
        pattern = pattern.Replace(".", @"\.");
        pattern = pattern.Replace("*", ".*?");

        _fileFilters[filter] = new Regex(pattern, opts);

        // Counts down to the pair at defaultFileTypeIndex. If the index is past the last pair or
        // negative, selection keeps tokens[0], the first label.
        if (index-- == 0) selection = filter;
        if (i >= count) break;
      }

      _currentType = selection;

      // Update browser.
      FileFilterComboBox.Clear();
      foreach (string type in _fileFilters.Keys)
      {
        FileFilterComboBox.AddItem(type);
      }
      FileFilterComboBox.SelectedIndex = defaultFileTypeIndex;
    }

    /// <summary>
    /// Set multi-file selection on or off.
    /// </summary>
    internal void SetMultiFileSelect(bool enabled)
    {
      _fileListView.IsMultiSelectable = enabled;
    }

    /// <summary>
    /// Get the selection from the FileList 
    /// </summary>
    /// <returns> A List of the selected file paths in the current repository folder.</returns>
    internal List<string> GetFiles()
    {
      // Quoted names come from a multi-selection. If there are no quotes, the whole typed text is
      // taken as one name, and empty text yields an empty list.
      List<string> fileNames = ParseFiles(FileNameTextBox.Text);
      if (fileNames.Count == 0 && !string.IsNullOrEmpty(FileNameTextBox.Text))
      {
        fileNames.Add(FileNameTextBox.Text);
      }

      List<string> selectedFiles = new List<string>();
      foreach (string name in fileNames)
      {
        // The root needs special handling to avoid a double slash. Name "a.pdf" gives "/a.pdf" in
        // the root and "/docs/a.pdf" in folder "/docs".
        if (this.RepositoryFolder == "/")
        {
          selectedFiles.Add("/" + name);
        }
        else
        {
          selectedFiles.Add(this.RepositoryFolder + "/" + name);
        }
      }
      return selectedFiles;
    }

    private static List<string> ParseFiles(String text)
    {
      List<string> files = new List<string>();
      // Each match keeps its surrounding quotes, which Trim removes. A name that contains a double
      // quote cannot survive this round trip.
      MatchCollection matches = Regex.Matches(text, "\"([^\"]*)\""); // Double quote expression.
      foreach (Match m in matches)
      {
        files.Add(m.ToString().Trim('"'));
      }
      return files;
    }

    /// <summary>
    /// Sets the repository folder shown by this chooser.
    /// </summary>
    internal void SetRepositoryFolder(string path)
    {
      // Trailing slashes are removed except when the path is "/" itself, so "/docs/" becomes
      // "/docs" while the root is kept.
      if (path.Length > 1) path = path.TrimEnd('/');
      path = Repository.RemoveDataPrefix(path);
      _repoFolderBox.AddItem(path);

      // Workaround for Qt.
      if (Melmedex.UI.Application.IsUsingQt) OnRepositoryPathChanged(path);
    }

    public override void Refresh()
    {
      // Reloads the list view for the current folder, applying the current filter, before the base
      // control repaints.
      OnRepositoryPathChanged(_repoFolderBox.Text);
      base.Refresh();
    }
    #endregion

    protected virtual void OnFileTypeSelectionChanged(string type)
    {
      // _currentType must be set before Refresh, because the refill selects its regex by this key.
      _currentType = type;
      Refresh();  // Refill the list view.
      if (FileFilterChanged != null) FileFilterChanged(this, EventArgs.Empty);
    }

    protected virtual void OnRepositoryPathChanged(string path)
    {
      // Without a connection, the list, the file name box and the event are all left untouched.
      if (!GuiUtility.ValidateAndShowConnectionDialog()) return;
      try
      {
        path = Repository.RemoveDataPrefix(path);
        RepositoryPanel.Open(path, _fileListView, _fileFilters[_currentType]);
        // The old selection belonged to the previous folder, so the name box is cleared. On
        // failure it stays as it was and RepositoryPathChanged is not raised.
        FileNameTextBox.Text = string.Empty;
        if (RepositoryPathChanged != null) RepositoryPathChanged(this, EventArgs.Empty);
      }
      catch (Exception e)
      {
        new Melmedex.UI.Dialogs.MessageDialog(Melmedex.Core.Messaging.MessageType.Error,
            Message.Format("Error"), e.Message).ShowDialog();
      }
    }

    protected virtual void OnFileOpened(string path)
    {
      if (FileOpened != null) FileOpened(this, new TextEventArgs(path));
    }

    internal static com.melmedex.ingress.connector.model.ModelObject GetSelectedObject(UiToolkit.ListView view)
    {
      UiToolkit.ListViewItem item = GetSelectedItem(view);
      if (item == null) return null;
      // The item's Tag carries the string key that RepositoryModel uses to find the model object.
      return RepositoryModel.Instance.GetObject(item.Tag as string);
    }

    internal static UiToolkit.ListViewItem GetSelectedItem(UiToolkit.ListView view)
    {
      if (view == null) return null;
      UiToolkit.ListView.SelectedListViewItemCollection items = view.SelectedItems;
      // Only the first selected item is returned, even when multi-selection is on.
      if (items.Count < 1) return null;
      return items[0];
    }
  }
}
