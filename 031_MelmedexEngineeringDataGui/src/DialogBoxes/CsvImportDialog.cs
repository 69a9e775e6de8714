/*
 * Loads a delimited text file into a preview grid, lets the user choose the delimiter, the first
 * data line, preview or full reading and, per column, whether to import it and with which variable
 * name and unit, and on OK writes those choices back into the DelimitedDataObject. A new file
 * name, whether typed or browsed, goes through ReadFile, which validates the name, parses the file
 * and calls SetDataGridView; ImportDataGridView then rebuilds its columns and data rows. The grid
 * keeps four fixed rows (import checkbox, variable name, unit, file), followed by header rows and
 * then data rows. The dialog and its handlers share state through the DelimitedData object, whose
 * FileName and ReadLine are overwritten as a side effect of every validation. Closing with OK runs
 * BeforeClosing and ValidateForm, and a failed validation keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CsvDelimiter = System.String;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui;
using Melmedex.EngineeringData.Utilities;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Color = Melmedex.Utilities.Color;
using Locale = Melmedex.EngineeringData.Gui.Locale;
using Util = Melmedex.EngineeringData.Gui.Util;

namespace Melmedex.EngineeringData.GUI.DialogBoxes
{
	public sealed class CsvImportDialog : PrebuiltDialog
	{
		/// <summary>
		/// Set by each constructor call and used by ShowErrorMessage as the owner of every error
		/// box, so messages attach to the most recently created dialog.
		/// </summary>
		private static CsvImportDialog _currentForm;

		/// <summary>
		/// Each entry takes a showMessage flag and returns validity. ValidateForm runs them in
		/// order with a short-circuiting &amp;&amp;, so once one fails the later ones are not
		/// called.
		/// </summary>
		private readonly List<Func<bool, bool>> _validationMethods;
		/// <summary>
		/// Maps the combo box text to the delimiter string. ReadFile also looks it up in reverse,
		/// from a delimiter value back to its key.
		/// </summary>
		private readonly Dictionary<string, CsvDelimiter> _delimiterMap;

		private ComboBox _cmbDelimiter;
		private TextBox _txtFileName;
		private TextBox _txtReadLine;
		private ImportDataGridView _importGridView;

		private RadioButton _preview;
		private RadioButton _fullFile;
		private CheckBox _autoDetect;

		private static readonly Color FileColor = TableView.GroupColor;
		private static readonly Color HeaderBackColor = TableView.ColumnLabelColor;
		private static readonly Color HeaderCellColor = new Color(190, 190, 190);

		public DelimitedDataObject DelimitedData { get; private set; }

		/// <summary>
		/// The delimitedData argument is modified in place: its start line, file name and delimiter
		/// are reset here, and ValidateForm fills in names, units and columns.
		/// </summary>
		public CsvImportDialog(DelimitedDataObject delimitedData, string fileName)
			: base(DialogButtons.Ok | DialogButtons.Cancel, DialogStyle.Default)
		{
			// No accept button is set; Enter is handled by the KeyDown handler below, which moves
			// the grid selection.
			AcceptButton = null;
			_currentForm = this;
			// Starts as Cancel so that any close other than the OK button reports Cancel.
			DialogResult = DialogResult.Cancel;

			// Must be built before InitializeForm, because InitializeFileFormat fills the
			// delimiter combo box from these keys.
			_delimiterMap = new Dictionary<string, CsvDelimiter>()
			{
				{ "Comma", "," },
				{ "Semicolon", ";" },
				{ "Space", " " },
				{ "Tab", "\t" },
			};

			// The controls are created before DelimitedData is assigned. Their handlers only read
			// DelimitedData when they fire, and the combo box handler is attached after its
			// initial selection is set.
			InitializeForm();

			// Defaults are a start line of 1, no file and a comma; ReadFile and the controls
			// overwrite them later.
			DelimitedData = delimitedData;
			DelimitedData.ReadLine = 1;
			DelimitedData.FileName = string.Empty;
			DelimitedData.Delimiter = ",";

			_validationMethods = new List<Func<bool, bool>>()
			{
				ValidateReadLine,
				ValidateFileName
			};

			// A preselected file is read at once, which requires DelimitedData to be assigned
			// above.
			if (fileName != null && File.Exists(fileName))
			{
				_txtFileName.Text = fileName;
				ReadFile();
			}

			// When the grid has focus, Enter moves the selection from the last selected cell to
			// the cell below it. On the last row nothing happens.
			KeyDown += (sender, args) =>
			{
				if (args.KeyCode != Keys.Enter)
				{
					return;
				}

				if (!_importGridView.Table.Focused)
				{
					return;
				}

				GridViewCell currentSelected = _importGridView.Table.SelectedCells.LastOrDefault() as GridViewCell;
				if (currentSelected == null)
				{
					return;
				}

				if (currentSelected.StartRowIndex == _importGridView.Table.RowCount - 1)
				{
					return;
				}

				currentSelected.Selected = false;
				_importGridView.Table.SelectionManager.FindAdjacentSelectableCell(currentSelected, GridViewCellSearchDirection.Down).Selected = true;
			};

			// Only sets the result and closes; BeforeClosing decides whether the close goes ahead.
			OkButton.Click += (sender, args) =>
			{
				DialogResult = DialogResult.OK;
				Close();
			};
		}

		private void InitializeForm()
		{
			Text = Locale.DelimitedDataImport;
			Size = new Size(800, 500);

			// Outer layout: a 35-pixel row for the file picker and a row for the data grid plus
			// format options that fills the remaining height.
			TableLayoutPanel tlp = new TableLayoutPanel();
			tlp.Columns.Add(TableLayoutSizeType.Percent, 100);
			tlp.Rows.Add(TableLayoutSizeType.Absolute, 35);
			tlp.Rows.Add(TableLayoutSizeType.Percent, 100);

			TableLayoutPanel importFileFormatTlp = new TableLayoutPanel();
			importFileFormatTlp.Columns.Add(TableLayoutSizeType.Percent, 100);
			importFileFormatTlp.Rows.Add(TableLayoutSizeType.Absolute, 100);
			importFileFormatTlp.Rows.Add(TableLayoutSizeType.Percent, 100);

			importFileFormatTlp.Controls.Add(InitializeFileFormat(), 0, 0);

			tlp.Controls.Add(InitializeFileImport(), 0, 0);
			// With the widths {100, 0}, the data group box fills the width and the format panel
			// takes its automatic size (see AddRow).
			tlp.Controls.Add(AddRow(new Control[] { InitializeDataGroupBox(), importFileFormatTlp }, new[] { 100, 0 }), 1, 0);

			BeforeClose += BeforeClosing;

			SetControl(tlp);
		}

		private TableLayoutPanel InitializeFileImport()
		{
			_txtFileName = new TextBox();
			// Rereads only when the text differs from the stored name. ValidateFileName clears
			// that name on failure, so retyping the same missing path tries again.
			_txtFileName.TextFinalized += (sender, args) =>
			{
				if (_txtFileName.Text != DelimitedData.FileName)
				{
					ReadFile();
				}
			};

			Button browseButton = new Button()
			{
				MaximumSize = new Size(_txtFileName.Width, _txtFileName.Height + 5),
				Text = Locale.Browse
			};
			browseButton.Click += BrowseButtonButtonClicked;

			// The widths {-70, 100, -80} mean a 70-pixel label, a text box that fills the rest and
			// an 80-pixel browse button.
			return AddRow(new Control[]
			{
				new Label() {Text = Locale.ImportFile()
				, Alignment = Alignment.TopLeft},
				_txtFileName,
				browseButton
			}, new[] { -70, 100, -80 });
		}

		private GroupBox InitializeFileFormat()
		{
			GroupBox boundariesGB = new GroupBox(Locale.FileFormat);
			TableLayoutPanel tlp = new TableLayoutPanel();
			tlp.Columns.Add(TableLayoutSizeType.Percent, 100);
			tlp.Rows.Add(TableLayoutSizeType.Percent, 33);
			tlp.Rows.Add(TableLayoutSizeType.Percent, 33);
			tlp.Rows.Add(TableLayoutSizeType.Percent, 33);

			_cmbDelimiter = new ComboBox()
			{
				IsTextEditable = true
			};

			foreach (string key in _delimiterMap.Keys)
			{
				_cmbDelimiter.AddItem(key);
			}
			_cmbDelimiter.SelectedIndex = 0;
			_cmbDelimiter.IsTextEditable = false;

			// Ignored until a valid file is named, since ValidateFileName also stores the file
			// name. The grid is rebuilt only when the chosen delimiter differs from the current
			// one.
			_cmbDelimiter.SelectionChanged += (object sender, ComboBoxSelectionChangedEventArgs args) =>
			{
				if (!ValidateFileName(false))
				{
					return;
				}
				if (_cmbDelimiter.SelectedText != string.Empty && _delimiterMap[_cmbDelimiter.SelectedText] != DelimitedData.Delimiter)
				{
					DelimitedData.Delimiter = _delimiterMap[_cmbDelimiter.SelectedText];
					DelimitedData.ResetDelimiter();
					SetDataGridView();
				}
			};
			_cmbDelimiter.ToolTipText = Locale.DelimiterToolTip();

			_txtReadLine = new TextBox()
			{
				Text = "1",
				ToolTipText = Locale.ReadLineToolTip()
			};
			// ValidateReadLine sets ReadLine to -1 on bad input, so after a rejected value any new
			// text counts as changed.
			_txtReadLine.TextFinalized += (sender, args) =>
			{
				if (_txtReadLine.Text != DelimitedData.ReadLine.ToString())
				{
					ReadLineChanged();
				}
			};

			_autoDetect = new CheckBox(Locale.AutoDetect())
			{
				IsChecked = true,
				ToolTipText = Locale.AutoDetect()
			};

			// Each options row has a 120-pixel label and a 70-pixel control.
			tlp.Controls.Add(AddRow(new Control[]
			{
				new Label()
				{
					Text = Locale.StartImport(),
					ToolTipText = _txtReadLine.ToolTipText,
					Alignment = Alignment.MiddleLeft
				},
				_txtReadLine
			}, new[] { -120, -70 }), 0, 0);
			tlp.Controls.Add(AddRow(new Control[]
			{
				new Label()
				{
					Text = Locale.DelimiterType(),
					ToolTipText = _cmbDelimiter.ToolTipText,
					Alignment = Alignment.MiddleLeft
				},
				_cmbDelimiter
			}, new[] { -120, -70 }), 1, 0);

			tlp.Controls.Add(AddRow(new Control[]
			{
				_autoDetect
			}, null), 2, 0);

			boundariesGB.SetControl(tlp);
			return boundariesGB;
		}

		private GroupBox InitializeDataGroupBox()
		{
			GroupBox boundariesGB = new GroupBox(Locale.Data);
			TableLayoutPanel tlp = new TableLayoutPanel();
			tlp.Columns.Add(TableLayoutSizeType.Percent, 100);
			tlp.Rows.Add(TableLayoutSizeType.Absolute, 35);
			tlp.Rows.Add(TableLayoutSizeType.Percent, 100);

			_preview = new RadioButton(Locale.Preview())
			{
				IsChecked = true,
				ToolTipText = Locale.PreviewFile()
			};

			// Acts only when Preview becomes unchecked and the stream still has unread data. It
			// then reads the rest, reapplies the start line and rebuilds the grid. Checking
			// Preview again does not shorten the data already read.
			_preview.Toggled += (sender, args) =>
			{
				if (DelimitedData.EndOfStream || _preview.IsChecked)
				{
					return;
				}

				DelimitedData.ReadMore();
				DelimitedData.ResetReadLine();
				SetDataGridView();
			};

			_fullFile = new RadioButton(Locale.FullFile())
			{
				IsChecked = false,
				ToolTipText = Locale.ReadFullFile()
			};

			_importGridView = new ImportDataGridView(new GridView()
			{
				ColumnHeadersVisible = true,
				RowHeadersVisible = true,
				RowHeaderStyle = GridViewHeaderStyle.Default
			});

			// Creates the four fixed rows before the table is placed in the layout.
			_importGridView.ClearAndInitializeTable();

			tlp.Controls.Add(AddRow(new Control[]
			{
				_preview,
				_fullFile,
				new Label(string.Empty)
			}, new[] { 0, 0, 100 }), 0, 0);
			tlp.Controls.Add(_importGridView.Table, 1, 0);

			boundariesGB.SetControl(tlp);

			return boundariesGB;
		}

		/// <summary>
		/// Builds one row with a column per control, where index i of percents sets control i's
		/// width: 0 means automatic size, a negative value means that many pixels, and a positive
		/// value means a percentage. With percents null, each control gets 100 / count percent by
		/// integer division, so three controls get 33 each. When percents is given it must have at
		/// least one entry per control.
		/// </summary>
		private static TableLayoutPanel AddRow(Control[] controls, int[] percents = null)
		{
			TableLayoutPanel tlp = new TableLayoutPanel();
			tlp.Rows.Add(TableLayoutSizeType.Percent, 100);

			for (int index = 0; index < controls.Count(); index++)
			{
				TableLayoutSizeType sizeType = TableLayoutSizeType.Percent;
				int size = 100 / controls.Length;

				if (percents != null && percents[index] == 0)
				{
					sizeType = TableLayoutSizeType.AutoSize;
				}
				else if (percents != null && percents[index] < 0)
				{
					sizeType = TableLayoutSizeType.Absolute;
					size = -percents[index];
				}
				else if (percents != null)
				{
					sizeType = TableLayoutSizeType.Percent;
					size = percents[index];
				}

				tlp.Columns.Add(sizeType, size);
				// The arguments are row then column, so the controls are laid out left to right in
				// row 0.
				tlp.Controls.Add(controls[index], 0, index);
			}

			return tlp;
		}

		/// <summary>
		/// Read-only, empty filler for fixed row 3 in each column.
		/// </summary>
		private sealed class FileCell : GridViewTextCell
		{
			public FileCell()
				: base(string.Empty)
			{
				ReadOnly = true;
				BackColor = FileColor;
				TextAlignment = Alignment.MiddleLeft;
			}
		}

		/// <summary>
		/// Read-only cell holding one line of the file's header text; a null header becomes an
		/// empty string.
		/// </summary>
		private sealed class HeaderCell : GridViewTextCell
		{
			public HeaderCell(string text)
				: base(text ?? string.Empty)
			{
				ReadOnly = true;
				BackColor = HeaderCellColor;
				TextAlignment = Alignment.MiddleLeft;
			}
		}

		/// <summary>
		/// Read-only cell for one file value. It is parsed as a double with NumberStyles.Any and
		/// the current culture, but only checked while its column's import box is ticked.
		/// </summary>
		private sealed class DataCell : CustomTextCell<double>
		{
			public GridViewCheckBoxCell ImportCell { get; set; }

			public DataCell(GridViewRow row, GridViewColumn column, string data = null)
				: base(
					data ?? string.Empty,
					false,
					false,
					true,
					str => double.Parse(str, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture),
					OptionsHelper.GetDisplayString)
			{
				// The error text names the row by its header text and the column by its alphabetic
				// label.
				ValidationErrorMessageBase = Locale.InvalidCellAtIndex(row.HeaderCell.Text, IDManager.GetAlphabeticLabelFromIndex(column.Index));
				TextAlignment = Alignment.MiddleLeft;
				ReadOnly = true;
				BackColor = TableView.ReadOnlyCellColor;
			}

			public override ValidationObject Validate()
			{
				// An unticked or unlinked column never blocks the import.
				if (ImportCell == null || !ImportCell.Checked)
				{
					return new ValidationObject
					{
						IsValid = true
					};
				}

				// Adds the start-line hint as the reason, which ValidateForm shows under the
				// message when the grid is invalid.
				ValidationObject result = base.Validate();
				result.Reason = Locale.VerifyReadLine;
				return result;
			}

			public override Color ValidColor
			{
				get { return TableView.ReadOnlyCellColor; }
			}
		}

		/// <summary>
		/// Variable name drop-down in fixed row 1. Ignore follows the column's import box, so
		/// excluded columns take no part in the uniqueness check.
		/// </summary>
		private class NameGridViewCell : CustomDropDownCell
		{
			private GridViewCheckBoxCell _importCell;

			public GridViewCheckBoxCell ImportCell
			{
				get { return _importCell; }
				// The setter copies the checkbox state at once, so a cell linked to an
				// already-unticked box starts out ignored.
				set
				{
					_importCell = value;
					Ignore = !_importCell.Checked;
				}
			}
			/// <summary>
			/// Returns the displayed text, so a typed name counts the same as a chosen one.
			/// </summary>
			public override string Value
			{
				get { return Text; }
			}

			public NameGridViewCell(List<string> items, string name, GridViewRow rowIndex, GridViewColumn columnIndex)
				: base(items, name, true, false)
			{
				ValidationErrorMessageBase = Locale.InvalidCellAtIndex(Locale.VariableRow, IDManager.GetAlphabeticLabelFromIndex(columnIndex.Index));
				RowDuplicateErrorMessage = Locale.MustBeUnique(Locale.VariableNames);
			}

			public override ValidationObject Validate()
			{
				if (ImportCell == null || !ImportCell.Checked)
				{
					return new ValidationObject
					{
						IsValid = true
					};
				}
				return base.Validate();
			}

			public override void ColumnChanged(GridViewCell cell)
			{
				// Refreshes Ignore only when the changed cell is this column's own import box.
				if (cell == ImportCell)
				{
					Ignore = !ImportCell.Checked;
				}
				base.ColumnChanged(cell);
			}

			public override Color ValidColor
			{
				get { return HeaderBackColor; }
			}
		}

		/// <summary>
		/// Unit drop-down in fixed row 2. Its choices depend on the variable name in the same
		/// column.
		/// </summary>
		private class UnitGridViewCell : CustomDropDownCell
		{
			/// <summary>
			/// Maps a variable name to a pair: Key is the unit to fall back on and Value is the
			/// list of allowed units (see SetUnits).
			/// </summary>
			private readonly Dictionary<string, KeyValuePair<string, List<string>>> _unitMap;

			public NameGridViewCell NameCell { get; set; }
			public GridViewCheckBoxCell ImportCell { get; set; }

			public override string Value
			{
				get { return Text; }
			}

			public UnitGridViewCell(Dictionary<string, KeyValuePair<string, List<string>>> unitMap, GridViewRow rowIndex, GridViewColumn columnIndex)
				: base(new List<string> { string.Empty }, string.Empty, false, false)
			{
				_unitMap = unitMap;
				ValidationErrorMessageBase = Locale.InvalidCellAtIndex(Locale.UnitRow, IDManager.GetAlphabeticLabelFromIndex(columnIndex.Index));
			}

			public override ValidationObject Validate()
			{
				if (ImportCell == null || !ImportCell.Checked)
				{
					return new ValidationObject
					{
						IsValid = true
					};
				}
				return base.Validate();
			}

			public override void ColumnChanged(GridViewCell cell)
			{
				// The unit list is refreshed only after a name change that passes validation.
				// Colour and validity are updated on every change.
				if (cell == NameCell)
				{
					if (NameCell.Validate().IsValid)
					{
						SetUnits();
					}
				}
				ValidateAndSetColor();
			}

			public override Color ValidColor
			{
				get { return CsvImportDialog.HeaderBackColor; }
			}

			/// <summary>
			/// Example: if the name maps to ("a", ["a","b"]) and Text is "c", Items becomes
			/// ["a","b"] and Text becomes "a". For an unknown name, Items holds only the empty
			/// string and the failed lookup leaves Key null, so Text is kept.
			/// </summary>
			private void SetUnits()
			{
				KeyValuePair<string, List<string>> defaultPair = new KeyValuePair<string, List<string>>(null, null);
				if (NameCell == null || !_unitMap.TryGetValue(NameCell.Text, out defaultPair))
				{
					Items = new List<string>() { string.Empty };
				}
				else
				{
					Items = _unitMap[NameCell.Text].Value;
				}

				if (!Items.Contains(Text) && defaultPair.Key != null)
				{
					Text = defaultPair.Key;
				}
			}
		}

		private class ImportDataGridView : CustomGridView<object, object>
		{
			/// <summary>
			/// Runs in step with the table's columns: entry i holds the header cells of table
			/// column i.
			/// </summary>
			public List<ImportColumn> Columns { get; private set; }

			internal ImportDataGridView(GridView view)
				: base(view, false, false)
			{
				Columns = new List<ImportColumn>();
			}

			/// <summary>
			/// Rebuilds the table from nothing and keeps the four fixed rows in the order import,
			/// name, unit, file. The rest of the class relies on this order by using index 4 and
			/// indexes 1 and 2.
			/// </summary>
			internal override void ClearAndInitializeTable()
			{
				Table.BeginUpdate();
				Table.SuspendLayout();
				try
				{
					Table.Rows.Clear();
					Table.Columns.Clear();
					Columns.Clear();

					Table.Rows.Add(GridViewAutoSizeMode.NotSet).HeaderCell.Text = " ";
					Table.Rows.Add(GridViewAutoSizeMode.NotSet).HeaderCell.Text = Locale.VariableRow;
					Table.Rows.Add(GridViewAutoSizeMode.NotSet).HeaderCell.Text = Locale.UnitRow;
					Table.Rows.Add(GridViewAutoSizeMode.NotSet).HeaderCell.Text = Locale.FileRow;

					Table.Rows.HeaderColumn.SetWidth(50f, true);
				}
				finally
				{
					Table.ResumeLayout();
					Table.EndUpdate();
				}
			}

			/// <summary>
			/// Removes every header and data row but keeps the columns, along with their ticks,
			/// names and units.
			/// </summary>
			internal void ClearData()
			{
				Table.BeginUpdate();
				Table.SuspendLayout();
				try
				{
					while (Table.RowCount > 4)
					{
						Table.Rows.RemoveAt(Table.RowCount - 1);
					}
				}
				finally
				{
					Table.ResumeLayout();
					Table.EndUpdate();
				}
			}

			internal override void OnCellChanged(object sender, GridViewCellEditEventArgs args)
			{
				base.OnCellChanged(sender, args);

				// A tick change alters which columns are ignored, so the name and unit rows are
				// checked again for duplicates.
				if (!(args.Cell is GridViewCheckBoxCell))
				{
					return;
				}
				CheckRowForDuplicates(Table.Rows[1]);
				CheckRowForDuplicates(Table.Rows[2]);
			}

			public void AddColumn(Dictionary<string, KeyValuePair<string, List<string>>> unitMap)
			{
				Table.BeginUpdate();
				Table.SuspendLayout();
				try
				{
					// The table column must exist first, because ImportColumn attaches its cells
					// to the last table column.
					GridViewColumn column = Table.Columns.Add();
					column.MinimumWidth = 125;
					column.MaximumWidth = 400;
					column.AutoSizeMode = GridViewAutoSizeMode.Fill;

					ImportColumn importColumn = new ImportColumn(Table, unitMap);
					Columns.Add(importColumn);
				}
				finally
				{
					Table.ResumeLayout();
					Table.EndUpdate();
				}
				Validate();
			}

			/// <summary>
			/// Trims from the right end of both lists together, then adds columns as needed.
			/// Columns that remain keep their current cells and choices.
			/// </summary>
			public void SetColumns(int count, Dictionary<string, KeyValuePair<string, List<string>>> unitMap)
			{
				Table.BeginUpdate();
				Table.SuspendLayout();
				try
				{
					while (Columns.Count > count)
					{
						Columns.Remove(Columns.Last());
						Table.Columns.RemoveAt(Table.ColumnCount - 1);
					}
				}
				finally
				{
					Table.ResumeLayout();
					Table.EndUpdate();
				}
				while (Columns.Count < count)
				{
					AddColumn(unitMap);
				}
				Validate();
			}

			public void AppendHeaderCells(List<string> header)
			{
				Table.BeginUpdate();
				Table.SuspendLayout();
				try
				{
					foreach (string col in header)
					{
						GridViewRow gridViewRow = Table.Rows.Add(GridViewAutoSizeMode.NotSet);
						// Rows are numbered from 1 after the four fixed rows: the first appended
						// row gives RowCount 5, so its label is "1". Data rows continue the same
						// numbering.
						gridViewRow.HeaderCell.Text = (Table.RowCount - 4).ToString();
						Table.Cells.SetCell(gridViewRow.Index, 0, 1, Table.ColumnCount, new HeaderCell(col));
					}
				}
				finally
				{
					Table.ResumeLayout();
					Table.EndUpdate();
				}
				Validate();
			}

			public void AppendDataCells(List<List<string>> data)
			{
				Table.BeginUpdate();
				Table.SuspendLayout();
				try
				{
					for (int rowIndex = 0; rowIndex < data.Count; rowIndex++)
					{
						List<string> rowList = data[rowIndex];
						GridViewRow gridViewRow = Table.Rows.Add(GridViewAutoSizeMode.NotSet);
						gridViewRow.HeaderCell.Text = (Table.RowCount - 4).ToString();
						// The column count comes from the first data row only; a longer data row is
						// cut at the last column.
						for (int colIndex = 0; colIndex < rowList.Count && colIndex < Columns.Count; colIndex++)
						{
							string value = rowList[colIndex];
							GridViewColumn column = Table.Columns[colIndex];
							// Linking the column's import box makes the cell's validation follow
							// that column's tick. A row shorter than the column count leaves its
							// remaining cells unset.
							DataCell dataCell = new DataCell(gridViewRow, column, value)
							{
								ImportCell = Columns[colIndex].ImportCell
							};
							Table.Cells.SetCell(Table.RowCount - 1, colIndex, dataCell);
						}
					}
				}
				finally
				{
					Table.ResumeLayout();
					Table.EndUpdate();
				}
				Validate();
			}

			/// <summary>
			/// Entry i is applied to column i. A column is ticked only when its detected name is a
			/// key of unitMap.
			/// </summary>
			public void SetVariablesAndUnits(List<KeyValuePair<string, string>> nameUnits, Dictionary<string, KeyValuePair<string, List<string>>> unitMap)
			{
				if (nameUnits == null || nameUnits.Count == 0)
				{
					return;
				}

				for (int i = 0; i < nameUnits.Count; i++)
				{
					KeyValuePair<string, string> nameUnit = nameUnits[i];

					Columns[i].ImportCell.Checked = unitMap.ContainsKey(nameUnit.Key);

					Columns[i].NameCell.Text = nameUnit.Key;
					Columns[i].UnitCell.Text = nameUnit.Value;

					// Reports the name change and then the import change to the column, so the
					// ColumnChanged overrides above refresh the units and the ignore state.
					FireColumnRowChanged(new GridViewCellEditEventArgs(Columns[i].NameCell, Columns[i].NameCell.Text));
					FireColumnRowChanged(new GridViewCellEditEventArgs(Columns[i].ImportCell, Columns[i].ImportCell.Checked));
				}
				Validate();
			}
		}

		/// <summary>
		/// Creates and places one column's cells in fixed rows 0 to 3. The column must already be
		/// the table's last column.
		/// </summary>
		private class ImportColumn
		{
			public GridViewCheckBoxCell ImportCell { get; private set; }
			public UnitGridViewCell UnitCell { get; private set; }
			public NameGridViewCell NameCell { get; private set; }

			public ImportColumn(GridView view, Dictionary<string, KeyValuePair<string, List<string>>> unitMap)
			{
				ImportCell = new GridViewCheckBoxCell()
				{
					Text = "Import",
					BackColor = HeaderBackColor
				};
				GridViewColumn column = view.Columns.Last();

				// Offers every known variable name, and typing is allowed.
				NameCell = new NameGridViewCell(unitMap.Keys.ToList(), string.Empty, view.Rows[1], column)
				{
					ImportCell = ImportCell,
					BackColor = HeaderBackColor,
					TextEditable = true
				};

				UnitCell = new UnitGridViewCell(unitMap, view.Rows[2], column)
				{
					ImportCell = ImportCell,
					NameCell = NameCell,
					BackColor = HeaderBackColor,
					TextEditable = true
				};

				view.Cells.SetCell(0, column.Index, ImportCell);
				view.Cells.SetCell(1, column.Index, NameCell);
				view.Cells.SetCell(2, column.Index, UnitCell);
				view.Cells.SetCell(3, column.Index, new FileCell());
			}
		}

		public void BrowseButtonButtonClicked(object sender, System.EventArgs args)
		{
			// The filters are delimited text (.csv) and all files.
			List<ReaderWriterDescription> readerWriterDescriptions = new List<ReaderWriterDescription>() { new ReaderWriterDescription() { Format = Locale.DelimitedText, Extension = "csv" }, new ReaderWriterDescription() { Format = string.Empty, Extension = "*" } };

			string defaultDir;

			// A cancelled selection names no file, so the text box and the stored name are left
			// as they were.
			string selectedFile = Util.SelectFile(readerWriterDescriptions, false, out defaultDir);
			if (string.IsNullOrEmpty(selectedFile))
			{
				return;
			}
			// Setting the text from code is followed by an explicit reread when it differs from
			// the stored name.
			_txtFileName.Text = selectedFile;

			if (_txtFileName.Text != DelimitedData.FileName)
			{
				ReadFile();
			}
		}

		/// <summary>
		/// Needs both a valid file and a valid start line. Both checks run so the file name and
		/// line are stored before the data object reapplies the start line.
		/// </summary>
		private void ReadLineChanged()
		{
			if (!ValidateFileName(false) || !ValidateReadLine(false))
			{
				return;
			}
			DelimitedData.ResetReadLine();
			SetDataGridView();
		}

		private bool ValidateReadLine(bool showMessage)
		{
			// Marked as -1 first, so it stays -1 on failure: "0" or "abc" gives -1 and false,
			// while "3" gives 3 and true.
			DelimitedData.ReadLine = -1;
			int readLine;
			if (!int.TryParse(_txtReadLine.Text, out readLine) || readLine < 1)
			{
				if (showMessage)
				{
					ShowErrorMessage(Locale.DataStartsAtPositiveInteger());
				}
				return false;
			}
			DelimitedData.ReadLine = readLine;
			return true;
		}

		private bool ValidateFileName(bool showMessage)
		{
			// Cleared first and set only when the file exists, so a failed check leaves no file
			// name behind.
			DelimitedData.FileName = null;
			if (!File.Exists(_txtFileName.Text))
			{
				if (showMessage)
				{
					ShowErrorMessage(Locale.ImportFileDoesNotExist());
				}
				return false;
			}
			DelimitedData.FileName = _txtFileName.Text;

			return true;
		}

		/// <summary>
		/// Order matters. The data rows are cleared, columns are sized to the first data row's
		/// count, then header rows and data rows are appended, and auto-detection fills in names
		/// and units last. With no data rows the existing columns are kept.
		/// </summary>
		private void SetDataGridView()
		{
			_importGridView.ClearData();
			List<List<string>> data = DelimitedData.StringData;

			if (data != null && data.Count > 0)
			{
				_importGridView.SetColumns(data[0].Count, DelimitedData.ColumnNamesUnits);
			}

			if (DelimitedData.Header != null)
			{
				_importGridView.AppendHeaderCells(DelimitedData.Header);
			}

			if (data != null)
			{
				_importGridView.AppendDataCells(DelimitedData.StringData);
			}

			if (_autoDetect.IsChecked)
			{
				_importGridView.SetVariablesAndUnits(DelimitedData.LookForVariables(), DelimitedData.ColumnNamesUnits);
			}

			_importGridView.ResizeToContent();
		}

		private void ReadFile()
		{
			try
			{
				if (!ValidateFileName(false))
				{
					return;
				}

				// Both controls go back to their defaults before parsing, in case parsing fails
				// partway.
				_txtReadLine.Text = "1";
				_cmbDelimiter.Text = "Comma";

				// Passes every candidate delimiter, a row limit of 50 for preview or -1 for the
				// full file, and the auto-detect flag.
				DelimitedData.ParseFile(_delimiterMap.Values.ToList(), _fullFile.IsChecked ? -1 : 50, _autoDetect.IsChecked);

				// Shows the delimiter and start line the data object holds after parsing. If the
				// delimiter is not a value in the map, First throws and the catch below reports
				// it.
				_cmbDelimiter.Text = _delimiterMap.First(valuePar => valuePar.Value == DelimitedData.Delimiter).Key;
				_txtReadLine.Text = DelimitedData.ReadLine.ToString();

				SetDataGridView();
			}
			catch (Exception ex)
			{
				ShowErrorMessage(Locale.UnableToReadFile(ex.Message));
			}
		}

		private void BeforeClosing(object sender, WindowCloseEventArgs args)
		{
			// Interrupts only an OK close that fails validation. Resetting to Cancel ensures a
			// later close by another route is not taken as OK.
			args.InterruptClose = DialogResult == DialogResult.OK && !ValidateForm(true);
			if (args.InterruptClose)
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Runs the field checks and then the grid check. Only after both pass does it copy names
		/// and units for every column, ticked or not, and store the 1-based indexes of ticked
		/// columns: ticks on columns 0 and 2 give [1, 3]. These values are stored even when the
		/// final no-column check then fails.
		/// </summary>
		private bool ValidateForm(bool showMessage)
		{
			if (!_validationMethods.Aggregate(true, (acc, method) => acc && method(showMessage)))
			{
				return false;
			}

			ValidationObject validate = _importGridView.Validate();
			if (!validate.IsValid)
			{
				if (!string.IsNullOrEmpty(validate.Reason))
				{
					ShowErrorMessage(validate.Message + "\n" + validate.Reason);
				}
				else
				{
					ShowErrorMessage(validate.Message);
				}
				return false;
			}
			DelimitedData.VariableNames = _importGridView.Columns.Select(column => column.NameCell.Text).ToList();
			DelimitedData.VariableUnits = _importGridView.Columns.Select(column => column.UnitCell.Text).ToList();
			List<int> columns = new List<int>();
			for (int i = 0; i < _importGridView.Columns.Count; i++)
			{
				ImportColumn column = _importGridView.Columns[i];
				if (column.ImportCell.Checked)
				{
					columns.Add(i + 1);
				}
			}

			DelimitedData.Columns = columns;

			if (!_importGridView.Columns.Any(column => column.ImportCell.Checked))
			{
				ShowErrorMessage(Locale.NoColumns());
				return false;
			}
			return true;
		}

		private static void ShowErrorMessage(string message)
		{
			// The owner is the most recently constructed dialog, not necessarily this instance.
			MessageBox.Show(_currentForm, message, "Error", MessageBoxType.Error, MessageBoxButtons.OK);
		}
	}
}
