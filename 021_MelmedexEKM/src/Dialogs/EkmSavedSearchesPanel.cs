/*
 * Shows a side panel that lists saved searches from two repository folders, one private and one
 * public, and hands the chosen one to a registered callback. Refill reads both folders' child
 * names into two cached lists. FilterSearches then rebuilds the list view from whichever list the
 * type combo box selects, keeping only names that contain the filter text. Changing the combo box
 * or the filter text reruns that filtering against the cached lists without querying the
 * repository again. The Search button is enabled only while exactly one item is selected, and
 * clicking it or the left arrow invokes the callbacks set through the two Register methods, so
 * these are expected to be registered before the panel is used.
 */
using System;

using Melmedex.Core.Locale;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

using Melmedex.EKM.Models;

namespace Melmedex.EKM.Dialogs
{
  /// <summary>
  /// EKM Saved Searches Panel
  /// </summary>
  class EkmSavedSearchesPanel : TableLayoutPanel
  {
    /// <summary>
    /// Height in pixels of a single control row; together with MARGIN it also sizes the title row
    /// and the run panel rows.
    /// </summary>
    private int LINEHEIGHT = 30;

    private int MARGIN = 4;
    /// <summary>
    /// Height of the spacer rows placed between groups of controls.
    /// </summary>
    private int SEPARATOR_UNRELATED = 4;

    private ComboBox _savedSearchTypeComboBox;

    private TextBox _savedSearchFilterTextBox;

    private ListView _savedSearchesListView;

    /// <summary>
    /// Child names cached by Refill; filtering works from these lists, so typing in the filter box
    /// does not touch the repository.
    /// </summary>
    private System.Collections.Generic.List<string> _publicSavedSearchNames = new System.Collections.Generic.List<string>();
    private System.Collections.Generic.List<string> _privateSavedSearchNames = new System.Collections.Generic.List<string>();

    private Button _runSavedSearchButton;

    // Call backs
    private DelegateBoolString RunSavedSearchDelegate = null;

    private SimpleDelegate CloseSavedSearchesDelegate = null;

    /// <summary>
    /// Builds the grid top to bottom: each Rows.Add is followed by controls placed at Rows.Count -
    /// 1, so every control lands in the row just added, and inserting a row shifts everything below
    /// it. Controls.Add takes row, column, row span and column span; a column span of 2 stretches a
    /// control across both the 30% label column and the 70% input column.
    /// </summary>
    internal EkmSavedSearchesPanel()
      : base()
    {
      Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 30);
      Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 70);
      Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.AutoSize, MARGIN * 2 + LINEHEIGHT);

      // Title Panel
      TableLayoutPanel titlePanel = new TableLayoutPanel();
      titlePanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 100);

      // Columns are added one at a time and each control is placed at Columns.Count - 1, so the
      // arrow button goes into this 28-pixel column and the title into the stretching column added
      // after it.
      titlePanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.AutoSize, 28);

      Button arrowButtonLeft = new Button(EKM.Gui.Addin.Images["arrowButtonLeft"]);
      arrowButtonLeft.ToolTipText = Melmedex.Core.Locale.Message.Format("Close the saved search options");
      arrowButtonLeft.Click += CloseRunSavedSearchButtonDelegate;
      titlePanel.Controls.Add(arrowButtonLeft, 0, titlePanel.Columns.Count - 1);

      titlePanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 100);

      Label titleLabel = new Label(Melmedex.Core.Locale.Message.Format("Saved Searches"));
      titleLabel.Alignment = Melmedex.UI.Toolkit.Alignment.MiddleLeft;
      titleLabel.Font = new Font(titleLabel.Font, Melmedex.UI.Toolkit.Drawing.FontStyle.Bold);

      titlePanel.Controls.Add(titleLabel, 0, titlePanel.Columns.Count - 1);

      Controls.Add(titlePanel, Rows.Count - 1, 0, 1, 2);
      Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Absolute, 10);

      Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.AutoSize, SEPARATOR_UNRELATED);

      //Saved Search Type

      Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Absolute, LINEHEIGHT);

      Label typeLab = new Label(Melmedex.Core.Locale.Message.Format("Type:"));
      typeLab.Alignment = Melmedex.UI.Toolkit.Alignment.MiddleRight;
      Controls.Add(typeLab, Rows.Count - 1, 0, 1, 1);

      _savedSearchTypeComboBox = new ComboBox();
      _savedSearchTypeComboBox.AddItem(Melmedex.Core.Locale.Message.Format("Private Searches"));
      _savedSearchTypeComboBox.AddItem(Melmedex.Core.Locale.Message.Format("Public Searches"));
      // Index 0 means private and index 1 public; FilterSearches, SavedSearchPath and the run
      // handler all rely on this order.
      _savedSearchTypeComboBox.SelectedIndex = 0;
      _savedSearchTypeComboBox.SelectionChanged += SavedSearchTypeSelectionChangedDelegate;
      Controls.Add(_savedSearchTypeComboBox, Rows.Count - 1, 1, 1, 1);

      Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.AutoSize, SEPARATOR_UNRELATED);

      //Saved Search Filter
      Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Absolute, LINEHEIGHT);

      Label filterLab = new Label(Melmedex.Core.Locale.Message.Format("Filter:"));
      filterLab.Alignment = Melmedex.UI.Toolkit.Alignment.MiddleRight;
      Controls.Add(filterLab, Rows.Count - 1, 0, 1, 1);

      _savedSearchFilterTextBox = new TextBox();
      _savedSearchFilterTextBox.TextChanged += SavedSearchFilterChangedDelegate;
      Controls.Add(_savedSearchFilterTextBox, Rows.Count - 1, 1, 1, 1);

      Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.AutoSize, SEPARATOR_UNRELATED);

      // Searches

      Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 100);

      // The list view sits in the only 100% row, so it takes whatever height is left over.
      _savedSearchesListView = new ListView();

      _savedSearchesListView.IsHeaderClickable = false;
      _savedSearchesListView.IsMultiSelectable = false;
      _savedSearchesListView.AreLabelsEditable = false;

      _savedSearchesListView.SelectedIndexChanged += SavedSearchListViewSelectedIndexChangedDelegate;

      ListViewColumnHeader titleListViewColumnHeader = _savedSearchesListView.Columns.Add("Name");
      titleListViewColumnHeader.Width = 150;

      Controls.Add(_savedSearchesListView, Rows.Count - 1, 0, 1, 2);

      Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.AutoSize, SEPARATOR_UNRELATED);

      TableLayoutPanel runPanel = new TableLayoutPanel();

      runPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.AutoSize, 2);
      runPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.AutoSize, LINEHEIGHT - MARGIN);
      runPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 50);

      // The empty label fills the stretching first column, which pushes the Search button to the
      // right edge.
      runPanel.Controls.Add(new Label(""), 0, runPanel.Columns.Count - 1);

      Melmedex.UI.Toolkit.Drawing.SizeF sizeTest = Melmedex.UI.Toolkit.Drawing.Graphics.MeasureStringWithNonspecificGraphics(Melmedex.Core.Locale.Message.Format("Search"), Font);
      // Example: if "Search" measures 40 pixels wide in the panel font, the button column is 60
      // pixels wide; the width follows the localized text.
      int width = (int)(sizeTest.Width * 1.5);
      runPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.AutoSize, width);

      _runSavedSearchButton = new Button(Melmedex.Core.Locale.Message.Format("Search"));
      // Starts disabled because nothing is selected yet.
      _runSavedSearchButton.Enabled = false;
      _runSavedSearchButton.Click += RunSavedSearchButtonDelegate;
      runPanel.Controls.Add(_runSavedSearchButton, 1, runPanel.Columns.Count - 1);

      Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.AutoSize, LINEHEIGHT);

      Controls.Add(runPanel, Rows.Count - 1, 0, 1, 2);
    }


    /// <summary>
    /// Both lists are emptied first so names from an earlier fill never carry over; with no open
    /// connection the method stops right there and does not re-filter.
    /// </summary>
    public void Refill()
    {
      this._publicSavedSearchNames.Clear();
      this._privateSavedSearchNames.Clear();

      if (!RepositoryModel.Instance.IsConnectionOpen())
      {
        return;
      }

      // Any exception from finding or reading the folder is swallowed; names are added only after
      // GetChildNames returns, so an unreadable folder leaves just that list empty, and the
      // private folder below is still read.
      try
      {
        com.melmedex.ingress.connector.model.ModelObject publicSavedSearchFolder = RepositoryModel.Instance.Repository.DataManager.FindByPath("/Administration/Shared Queries");
        string[] names = publicSavedSearchFolder.GetChildNames();

        foreach (string name in names)
        {
          this._publicSavedSearchNames.Add(name);
        }
      }
      catch { }

      try
      {
        com.melmedex.ingress.connector.model.ModelObject privateSavedSearchFolder = RepositoryModel.Instance.Repository.DataManager.FindByPath("/Home/My Queries");
        string[] names = privateSavedSearchFolder.GetChildNames();

        foreach (string name in names)
        {
          this._privateSavedSearchNames.Add(name);
        }
      }
      catch { }

      FilterSearches();
    }

    /// <summary>
    /// Clears the list view and refills it from the list chosen by the combo box, keeping names
    /// that contain the filter text regardless of case. An empty filter matches every name, because
    /// every string contains the empty string. Example: filter "rep" keeps "Weekly Report", since
    /// both sides are lowercased first. The button is disabled because clearing the items drops any
    /// selection.
    /// </summary>
    private void FilterSearches()
    {
      _runSavedSearchButton.Enabled = false;
      _savedSearchesListView.Items.Clear();

      if (_savedSearchTypeComboBox.SelectedIndex == 0)
      {
        foreach (string savedSearchName in this._privateSavedSearchNames)
        {
          if (savedSearchName.ToLower().Contains(_savedSearchFilterTextBox.Text.ToLower()))
          {
            _savedSearchesListView.Items.Add(savedSearchName);
          }
        }
      }
      else
      {
        foreach (string savedSearchName in this._publicSavedSearchNames)
        {
          if (savedSearchName.ToLower().Contains(_savedSearchFilterTextBox.Text.ToLower()))
          {
            _savedSearchesListView.Items.Add(savedSearchName);
          }
        }
      }
    }

    /// <summary>
    /// Joins the folder for the selected type with the selected item's name; for example, index 1
    /// and item "Audit" give "/Administration/Shared Queries/Audit". It reads SelectedItems[0], so
    /// an item must be selected when this is read.
    /// </summary>
    internal string SavedSearchPath
    {
      get { return (_savedSearchTypeComboBox.SelectedIndex == 1 ? "/Administration/Shared Queries" : "/Home/My Queries") + "/" + _savedSearchesListView.SelectedItems[0].Text; }
    }

    /// <summary>
    /// Passes true for public searches along with the bare item name, not the full path; the count
    /// check ignores clicks when nothing is selected.
    /// </summary>
    private void RunSavedSearchButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
    {
      if (_savedSearchesListView.SelectedItems.Count == 1)
      {
        RunSavedSearchDelegate(this._savedSearchTypeComboBox.SelectedIndex == 1, _savedSearchesListView.SelectedItems[0].Text);
      }
    }

    private void CloseRunSavedSearchButtonDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
    {
      this.CloseSavedSearchesDelegate();
    }

    private void SavedSearchFilterChangedDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
    {
      FilterSearches();
    }

    private void SavedSearchTypeSelectionChangedDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
    {
      FilterSearches();
    }

    private void SavedSearchListViewSelectedIndexChangedDelegate(object sender, Melmedex.UI.Toolkit.EventArgs args)
    {
      // Keeps the button usable only while exactly one item is selected.
      _runSavedSearchButton.Enabled = _savedSearchesListView.SelectedIndices.Count == 1;
    }


    /// <summary>
    /// Stores the callback the Search button invokes; a later call replaces the earlier one.
    /// </summary>
    internal void RegisterRunSavedSearchCallback(DelegateBoolString del)
    {
      RunSavedSearchDelegate = del;
    }

    internal void RegisterCloseSavedSearchesCallback(SimpleDelegate simpleDelegate)
    {
      this.CloseSavedSearchesDelegate = simpleDelegate;
    }
  }
}
