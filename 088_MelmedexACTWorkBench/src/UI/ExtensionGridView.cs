/*
 * Shows the unmasked extension definitions, sorted by name, as grid rows with four columns: a load
 * checkbox (or a read-only lock image for locked definitions), the name, the format and the
 * version. Checking or unchecking a box goes through SetDefinitionStatus. That method only records
 * pending work in ExtensionToLoad or ExtensionToUnload, after confirming that no other checked row
 * shares the identifier and that the required licences are present. Search hides rows that do not
 * match every typed term. Default extensions read from preferences get a "(Default)" suffix on
 * their name, and SetDefaultDefinition and UnsetDefaultDefinition update both the preference and
 * that label.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interop;
using Melmedex.ACT.WorkBench.Preferences;
using Melmedex.Core.Locale;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;

namespace Melmedex.ACT.WorkBench.UI
{
  public class ExtensionGridView : GridView
  {
    private readonly NativeManager _manager;
    /// <summary>
    /// Maps each definition to its row; Search, MarkDefinition and GetRowIndice look rows up
    /// through it instead of scanning the grid.
    /// </summary>
    Dictionary<IExtensionDefinition, GridViewRow> _rows;

    /// <summary>
    /// These localized labels are shown in the Type column and are also matched against search
    /// terms, so typing "binary" finds binary-format rows.
    /// </summary>
    readonly string _binaryStr = Message.Format("Binary");
    readonly string _scriptedStr = Message.Format("Scripted");

    List<IExtensionDefinition> _definitions;
    List<IDefinitionIdentifier> _defaultDefinitions;

    /// <summary>
    /// A definition is in at most one of these two lists. ExtensionToLoad only gets definitions
    /// that are not loaded, and ExtensionToUnload only gets definitions that are loaded.
    /// </summary>
    public List<IExtensionDefinition> ExtensionToUnload { get; private set; }
    public List<IExtensionDefinition> ExtensionToLoad { get; private set; }

    public ExtensionGridView(NativeManager manager)
    {
      _manager = manager;

      Initialize();
    }

    private void Initialize()
    {
      ExtensionToUnload = new List<IExtensionDefinition>();
      ExtensionToLoad = new List<IExtensionDefinition>();

      // Masked definitions never get a row; sorting by name fixes both the row order and the order
      // Search walks them.
      _definitions = _manager.ExtensionManager.
        ExtensionDefinitions().
        Where(definition => !definition.Masked).
        OrderBy(definition => definition.Name).ToList();

      // Default identifiers are read once here, so later preference changes reach the grid only
      // through MarkDefinition.
      _defaultDefinitions = PreferenceHelper.DefaultExtensions.ToList();

      _rows = new Dictionary<IExtensionDefinition, GridViewRow>();

      ColumnHeadersVisible = true;
      SelectedCellsChanged += OnSelectedCellsChanged;

      // All columns and rows are built between BeginUpdate and EndUpdate; cells refer to columns
      // by index 0 to 3, so the column order below must match.
      BeginUpdate();

      Columns.HeaderRowHeight = 20;
      {
        var column = Columns.Add(GridViewAutoSizeMode.ColumnHeader);

        column.Text = Message.Format("Loaded");
        column.TextAlignment = Alignment.Center;

        column.Resizable = false;
      }

      {
        var column = Columns.Add();

        column.Text = Message.Format("Extensions");
        column.TextAlignment = Alignment.Center;
      }

      {
        var column = Columns.Add(GridViewAutoSizeMode.ColumnHeader);

        column.Text = Message.Format("Type");
        column.TextAlignment = Alignment.Center;
      }

      {
        var column = Columns.Add(GridViewAutoSizeMode.ColumnHeader);

        column.Text = Message.Format("Version");
        column.TextAlignment = Alignment.Center;
      }

      CreateCells(_definitions);

      EndUpdate();
    }

    private void CreateCells(IEnumerable<IExtensionDefinition> definitions)
    {
      foreach (var definition in definitions)
      {
        var row = Rows.Add();
        // The row just added is the last one, so its index is RowCount - 1.
        var vIndex = RowCount - 1;

        _rows[definition] = row;
        row.Tag = definition;

        row.Height = 20;
        row.Resizable = false;

        // Locked rows get a text cell instead of a checkbox, which keeps them out of
        // CheckedDefinitions and makes SetDefinitionStatus return false for them.
        if (definition.Locked)
        {
          GridViewCell cell = new GridViewTextCell
          {
            ReadOnly = true,
            Image = Addin.ImageLibrary["readonly"],
            TextAlignment = Alignment.Center
          };

          Cells.SetCell(vIndex, 0, cell);
        }
        else
        {
          var cell = new GridViewCheckBoxCell();

          // The initial check state mirrors Loaded, so both pending lists start empty and only
          // change when the user toggles.
          if (definition.Loaded)
          {
            cell.Checked = true;
            cell.ToolTipText = Message.Format("Unload extension");
          }
          else
            cell.ToolTipText = Message.Format("Load extension");

          cell.Toggled += LoadCellOnToggled;

          Cells.SetCell(vIndex, 0, cell);
        }
        {
          var cell = new GridViewTextCell
          {
            ReadOnly = true,
            BackColor = Palette.WhiteSmoke,
            TextAlignment = Alignment.Middle,
            Text = definition.Name,
            ToolTipText = MakeExtensionTooltip(definition)
          };

          Cells.SetCell(vIndex, 1, cell);
        }
        {
          // Any format other than Binary is labelled with the scripted string.
          var cell = new GridViewTextCell
          {
            ReadOnly = true,
            BackColor = Palette.WhiteSmoke,
            Text = definition.Format == ExtensionFormat.Binary ? Message.Format(_binaryStr) : Message.Format(_scriptedStr)
          };

          Cells.SetCell(vIndex, 2, cell);
        }
        {
          var cell = new GridViewTextCell
          {
            ReadOnly = true,
            BackColor = Palette.WhiteSmoke,
            Text = definition.Version.AsString()
          };

          Cells.SetCell(vIndex, 3, cell);
        }

        // Rows whose identifier is among the preference defaults get the "(Default)" suffix right
        // away.
        if (_defaultDefinitions.ContainsEqual(definition.Identifier))
          MarkDefinition(definition, true);
      }
    }

    private void OnSelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs args)
    {
      // Collects one index per selected range, using only each range's start row, so the whole row
      // can be highlighted.
      var indice = args.SelectedCells.Select(cell => cell.StartRowIndex).Distinct().ToList();

      // Detached while cells are selected below; otherwise each Selected assignment would raise
      // this handler again.
      SelectedCellsChanged -= OnSelectedCellsChanged;

      foreach (var indice1 in indice)
      {
        if (Cells[indice1, 0] != null)
          Cells[indice1, 0].Selected = true;

        if (Cells[indice1, 1] != null)
          Cells[indice1, 1].Selected = true;

        if (Cells[indice1, 2] != null)
          Cells[indice1, 2].Selected = true;

        if (Cells[indice1, 3] != null)
          Cells[indice1, 3].Selected = true;
      }

      SelectedCellsChanged += OnSelectedCellsChanged;
    }

    private void LoadCellOnToggled(object sender, Melmedex.UI.Toolkit.EventArgs args)
    {
      var cell = sender as GridViewCheckBoxCell;

      if (cell == null)
        return;

      // Every row's Tag holds its definition, as set in CreateCells.
      var definition = Rows[cell.StartRowIndex].Tag as IExtensionDefinition;

      if (definition == null)
        return;

      // Passes the state after the toggle; SetDefinitionStatus may clear the box again if a check
      // fails.
      SetDefinitionStatus(definition, cell.Checked);
    }

    private IEnumerable<GridViewRow> SelectedRows
    {
      get { return SelectedCells.Select(cell => cell.StartRowIndex).Distinct().Select(index => (GridViewRow)Rows[index]); }
    }

    public IEnumerable<IExtensionDefinition> CheckedDefinitions
    {
      get
      {
        // Lists loaded rows that are still checked as well as pending loads; locked rows are
        // skipped because column 0 is not a checkbox for them.
        return
          from row in Rows
          where Cells[row.Index, 0] is GridViewCheckBoxCell
          where ((GridViewCheckBoxCell)Cells[row.Index, 0]).Checked
          select (IExtensionDefinition)row.Tag;
      }
    }

    public IEnumerable<IExtensionDefinition> SelectedDefinitions
    {
      get { return SelectedRows.Select(row => (IExtensionDefinition)row.Tag); }
    }

    private int GetRowIndice(IExtensionDefinition definition)
    {
      GridViewRow row;

      // Returns -1 for a definition with no row, which callers treat as "nothing to do".
      return _rows.TryGetValue(definition, out row) ? row.Index : -1;
    }

    private static string MakeExtensionTooltip(IExtensionDefinition definition)
    {
      // Writes one line for each non-blank field, so a definition with no author, product version
      // or description gets an empty tooltip.
      var writer = new StringWriter();

      if (!string.IsNullOrWhiteSpace(definition.Author))
        writer.WriteLine(Message.Format("Author: {0}", definition.Author));

      if (!string.IsNullOrWhiteSpace(definition.WBVersion))
        writer.WriteLine(Message.Format("Product Version: {0}", definition.WBVersion));

      if (!string.IsNullOrWhiteSpace(definition.Description))
        writer.WriteLine(Message.Format("Description: {0}", definition.Description));

      var result = writer.ToString();

      // Trims only the final newline; for example, "Author: A⏎Description: D⏎" becomes "Author:
      // A⏎Description: D".
      return result.EndsWith(writer.NewLine) ? result.Remove(result.Length - writer.NewLine.Length) : result;
    }

    public void Search(string search)
    {
      // A blank or whitespace-only query makes every row visible again.
      if (string.IsNullOrWhiteSpace(search))
      {
        foreach (var row in Rows)
          row.Visible = true;

        return;
      }

      // Splits on spaces and drops empty pieces, so "foo  bar" yields the two terms "foo" and
      // "bar".
      var searchTerms = search.Split(' ').Where(word => !string.IsNullOrWhiteSpace(word));

      var definitionsToShow = new List<IExtensionDefinition>();
      var definitionsToHide = new List<IExtensionDefinition>();

      foreach (var definition in _definitions)
      {
        // Each term is removed from this copy when it matches the format label, name, author or
        // description. The row stays visible only if no terms remain, so "binary foo" shows binary
        // rows whose name, author or description contains "foo".
        var cTerms = searchTerms.ToList();
        var isScripted = definition.Format == ExtensionFormat.Scripted;

        foreach (var searchTerm in searchTerms)
        {
          var containsKeyword = isScripted
            ? _scriptedStr.IndexOf(searchTerm, StringComparison.InvariantCultureIgnoreCase) >= 0
            : _binaryStr.IndexOf(searchTerm, StringComparison.InvariantCultureIgnoreCase) >= 0;

          if (containsKeyword)
          {
            cTerms.Remove(searchTerm);
            continue;
          }

          var isInName = definition.Name.IndexOf(searchTerm, StringComparison.InvariantCultureIgnoreCase) >= 0;

          if (isInName)
          {
            cTerms.Remove(searchTerm);
            continue;
          }

          var isInAuthor = definition.Author.IndexOf(searchTerm, StringComparison.InvariantCultureIgnoreCase) >= 0;

          if (isInAuthor)
          {
            cTerms.Remove(searchTerm);
            continue;
          }

          var isInDescription = definition.Description.IndexOf(searchTerm, StringComparison.InvariantCultureIgnoreCase) >= 0;

          if (isInDescription)
            cTerms.Remove(searchTerm);
        }

        if (cTerms.Any())
          definitionsToHide.Add(definition);
        else
          definitionsToShow.Add(definition);
      }

      foreach (var definition in definitionsToShow)
      {
        var row = _rows[definition];
        row.Visible = true;
      }

      foreach (var definition in definitionsToHide)
      {
        var row = _rows[definition];
        row.Visible = false;
      }
    }

    public void RemoveDefinitionRow(IExtensionDefinition definition)
    {
      // Unknown definitions are ignored.
      var rowIndex = GetRowIndice(definition);

      if (rowIndex < 0)
        return;

      // Detached around RemoveAt so any selection change caused by the removal does not run the
      // row-highlighting handler.
      SelectedCellsChanged -= OnSelectedCellsChanged;

      Rows.RemoveAt(rowIndex);

      ExtensionToLoad.Remove(definition);
      // Dropping it from _definitions keeps Search from reaching this definition.
      _definitions.Remove(definition);

      SelectedCellsChanged += OnSelectedCellsChanged;
    }

    public Boolean SetDefinitionStatus(IExtensionDefinition definition, bool check)
    {
      // Returns false when there is no row or the row is locked, and true once the box and the
      // pending lists agree with check.
      var rowIndex = GetRowIndice(definition);

      if (rowIndex < 0)
        return false;

      var cell = Cells[rowIndex, 0] as GridViewCheckBoxCell;

      if (cell == null)
        return false;

      if (check)
      {
        // The uniqueness test runs first, even for a definition that is already loaded, and a
        // failure clears the box.
        if (!CheckUnicity(definition))
        {
          cell.Checked = false;
          return false;
        }

        // Re-checking a definition waiting to be unloaded only cancels that pending unload.
        if (ExtensionToUnload.Contains(definition))
          ExtensionToUnload.Remove(definition);
        else if (!ExtensionToLoad.Contains(definition) && !definition.Loaded)
        {
          // Only a definition that is neither loaded nor already queued needs the licence check
          // before it is queued for loading.
          if (!CheckCapabilities(definition))
          {
            cell.Checked = false;
            return false;
          }

          ExtensionToLoad.Add(definition);
        }

        cell.Checked = true;
        cell.ToolTipText = Message.Format("Unload extension");
      }
      else
      {
        // Unchecking cancels a pending load; a loaded definition is queued for unload instead.
        if (ExtensionToLoad.Contains(definition))
          ExtensionToLoad.Remove(definition);
        else if (!ExtensionToUnload.Contains(definition) && definition.Loaded)
          ExtensionToUnload.Add(definition);

        cell.Checked = false;
        cell.ToolTipText = Message.Format("Load extension");
      }

      return true;
    }

    private bool CheckUnicity(IExtensionDefinition definition)
    {
      // The definition itself is excluded because, after a toggle, its own box is already checked.
      var conflicted = CheckedDefinitions.Where(def => def != definition).
        FirstOrDefault(def => def.Identifier.IsEqual(definition.Identifier, false, false));

      if (conflicted == null)
        return true;

      // If the formats differ, the message names the other row's format ("xml" maps to the
      // scripted label); otherwise it names that row's version.
      var version = conflicted.Identifier.Format != definition.Identifier.Format
        ? (conflicted.Identifier.Format == "xml" ? _scriptedStr : _binaryStr).ToLowerInvariant()
        : conflicted.Version.AsString();

      var caption = Message.Format("Unable to load the extension");
      var text = Message.Format("The {0} version of the {1} extension is already checked.", version, definition.Name);

      MessageBox.Show(null, text, caption, MessageBoxType.Warning);

      // Returning false makes SetDefinitionStatus clear the box.
      return false;
    }

    private static bool CheckCapabilities(IExtensionDefinition definition)
    {
      if (definition.HasCapabilities())
        return true;

      var caption = Message.Format("Unable to load the extension");
      // Missing licence names are joined with ", " into the warning text.
      var arg1 = definition.MissingCapabilities().Select(license => license.Name).Join(", ");
      var text = Message.Format("The {0} extension needs the following license(s): {1}.", definition.Name, arg1);

      MessageBox.Show(null, text, caption, MessageBoxType.Warning);

      return false;
    }

    public void MarkDefinition(IExtensionDefinition definition, bool isDefault)
    {
      // Definitions without a row are ignored.
      if (!_rows.ContainsKey(definition))
        return;

      var row = _rows[definition];
      var cell = Cells[row.Index, 1] as GridViewTextCell;

      if (cell == null)
        return;

      // For example, "Foo" becomes "Foo (Default)" when marked and goes back to plain "Foo" when
      // unmarked.
      cell.Text = isDefault ? Message.Format("{0} (Default)", definition.Name) : definition.Name;
    }

    public Boolean SetDefaultDefinition(IExtensionDefinition definition)
    {
      var result = PreferenceHelper.AddDefaultExtension(definition.Identifier);

      // If the preference refuses the identifier, the user is warned and the label is left
      // unchanged.
      if (!result)
      {
        var caption = Message.Format("Unable to set default extension");
        var text = Message.Format("Another version of the {0} extension is already set as default.", definition.Name);

        MessageBox.Show(null, text, caption, MessageBoxType.Warning);

        return false;
      }

      MarkDefinition(definition, true);

      return true;
    }

    public void UnsetDefaultDefinition(IExtensionDefinition definition)
    {
      var result = PreferenceHelper.RemoveDefaultExtension(definition.Identifier);

      // The label is reset only when the preference actually removed the identifier.
      if (!result)
        return;

      MarkDefinition(definition, false);
    }
  }
}
