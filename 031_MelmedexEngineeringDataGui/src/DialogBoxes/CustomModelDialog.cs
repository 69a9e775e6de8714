/*
 * Builds a dialog for creating or editing a custom model: a name box, a fixed list of model types,
 * and two editable grids (coefficients and state variables) whose rows turn into CustomVariable
 * objects. Each grid row is built by a row factory from six cell prototypes, one per column, and
 * each cell writes its own field back into a CustomVariable. Finalizing the name either pulls an
 * existing model from the registry into the grids as read-only (create mode) or checks the new
 * name against the registry (edit mode). Closing with OK runs validation and cancels the close on
 * any error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Locale;
using static Melmedex.EngineeringData.DataModel.CustomModelRegistry;
using CustomModelRegistry = Melmedex.EngineeringData.DataModel.CustomModelRegistry;
using static Melmedex.EngineeringData.Core.Util;
using Melmedex.EngineeringData.Validation;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.EngineeringData.Gui;

namespace Melmedex.EngineeringData.GUI.DialogBoxes
{
	/// <summary>
	/// Dialog Box used to create/edit Custom Model Instances
	/// </summary>
	public sealed class CustomModelDialog : PrebuiltDialog
	{
		#region Fields
		/// <summary>
		/// Static because ShowErrorMessage is static; each constructor overwrites it, so error
		/// boxes are owned by the most recently constructed dialog.
		/// </summary>
		private static CustomModelDialog _currentForm; //needed for validation messages since MessageBox.Show is static
		private TextBox _txtModelName;
		private ComboBox _cmbModelType;
		/// <summary>
		/// Keyed by the group box titles; LoadProperty and the Coefficients and StateVariables
		/// getters look grids up by these same literal keys, so a renamed key must change
		/// everywhere.
		/// </summary>
		private readonly Dictionary<string, VariableGridView> _gridViews;
		/// <summary>
		/// Filled from the grid on first read and then kept, so grid edits made after that first
		/// read are not reflected.
		/// </summary>
		private List<CustomVariable> _coefficients;
		private List<CustomVariable> _stateVariables;
		/// <summary>
		/// Called by the name box's TextFinalized handler; the handler reads this field at call
		/// time, so it runs whichever delegate was assigned last.
		/// </summary>
		private Action<object, TextBoxTextFinalizedEventArgs> _nameChangeMethod;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor for CustomModelDialog when a model is not already supplied. 
		/// </summary>
		public CustomModelDialog()
			: base(DialogButtons.OKCancel, PrebuiltDialog.DefaultDialogStyle)
		{
			_currentForm = this;
			// The second argument becomes the header of each grid's data column.
			_gridViews = new Dictionary<string, VariableGridView>
			{
				{"Model Coefficients", new VariableGridView(new GridView { ColumnHeadersVisible = true, RowHeadersVisible = true, RowHeaderStyle = GridViewHeaderStyle.AutoNumber }, Gui.Locale.DefaultValue())},
				{"Model State Variables", new VariableGridView(new GridView {ColumnHeadersVisible = true, RowHeadersVisible = true, RowHeaderStyle = GridViewHeaderStyle.AutoNumber }, Gui.Locale.InitialState())}
			};
			// Create mode: every finalized name is looked up in the registry, and a match loads
			// that model into the grids.
			_nameChangeMethod = (sender, args) => { LoadProperty(_txtModelName.Text); };

			InitializeForm();
		}

		/// <summary>
		/// Constructor for CustomModelDialog when a model is supplied to be edited. 
		/// </summary>
		/// <param name="model">The model that will be edited with this dialog</param>
		public CustomModelDialog(CustomModel model)
			: base(DialogButtons.OKCancel, PrebuiltDialog.DefaultDialogStyle)
		{
			_currentForm = this;
			_gridViews = new Dictionary<string, VariableGridView>
			{
				{"Model Coefficients", new VariableGridView(new GridView { ColumnHeadersVisible = true, RowHeadersVisible = true, RowHeaderStyle = GridViewHeaderStyle.AutoNumber}, Gui.Locale.DefaultValue())},
				{"Model State Variables", new VariableGridView(new GridView {ColumnHeadersVisible = true, RowHeadersVisible = true, RowHeaderStyle = GridViewHeaderStyle.AutoNumber }, Gui.Locale.InitialState())}
			};
			InitializeForm();
			Text = Gui.Locale.EditCustomModelTitle();
			// Loads the model's type and variables into the grids; LoadProperty locks them when
			// the name is found, so the next lines unlock them to allow editing.
			LoadProperty(model.ModelName);
			_cmbModelType.Enabled = true;
			foreach (var view in _gridViews.Values)
			{
				view.ReadOnly = false;
			}
			_txtModelName.Text = model.ModelName;
			// Edit mode: a finalized name is checked against the registry instead of loading
			// another model.
			_nameChangeMethod = (o, args) => { ValidateName(args, model); };
		}
		#endregion

		#region Properties
		/// <summary>
		/// Builds a new CustomModel on every read; ModelName is the last accepted name, not
		/// necessarily the text currently in the box.
		/// </summary>
		internal CustomModel CustomModel => new CustomModel {ModelName = ModelName, ModelType = ModelType, Coefficients = Coefficients, StateVariables = StateVariables };

		/// <summary>
		/// Same first-read caching as Coefficients, using the state variables grid.
		/// </summary>
		internal List<CustomVariable> StateVariables
		{
			get
			{
				if (_stateVariables != null)
				{
					return _stateVariables;
				}

				var view = _gridViews["Model State Variables"];
				_stateVariables = view.Variables;
				return _stateVariables;
			}
		}

		internal List<CustomVariable> Coefficients
		{
			get
			{
				if (_coefficients != null)
				{
					return _coefficients;
				}

				var view = _gridViews["Model Coefficients"];
				_coefficients = view.Variables;
				return _coefficients;
			}
		}

		/// <summary>
		/// Name of the model
		/// </summary>
		public string ModelName { get; set; }

		/// <summary>
		/// Name of the model type pulled from the ComboBox
		/// </summary>
		public string ModelType => _cmbModelType.Text;

		/// <summary>
		/// Builds the whole layout and wires the Return key and OK button; both constructors call
		/// it before touching _txtModelName or _cmbModelType, since those are created here.
		/// </summary>
		public void InitializeForm(CustomModel model = null)
		{
			// Return is handled by the KeyDown handler below to move down a grid, rather than by
			// an accept button.
			AcceptButton = null;
			// Starts as Cancel so any close that does not go through the OK button counts as a
			// cancel.
			this.DialogResult = DialogResult.Cancel;
			Text = Gui.Locale.CreateCustomModelTitle();
			this.Size = new Size(555, 400);

			var layoutPanel = new TableLayoutPanel();
			layoutPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
			layoutPanel.Rows.Add(TableLayoutSizeType.Absolute, 50);
			layoutPanel.Rows.Add(TableLayoutSizeType.Percent, 100);
			// One full-width column; row 0 is 50 units high for the model box and row 1 takes the
			// rest for the grids. The Add arguments are control, row, column.
			layoutPanel.Controls.Add(AddLayoutRow(new Control[] { InitializeModelGroupBox(), new Label(string.Empty) }, new[] { 80, 20 }), 0, 0);
			layoutPanel.Controls.Add(InitializeSplitContainer(), 1, 0);

			// Return moves the selection one cell down in whichever grid has focus; it does
			// nothing on the last row or with no selected cell.
			this.KeyDown += (sender, args) =>
			{
				if (args.KeyCode == Keys.Return)
				{
					foreach (var view in _gridViews.Values)
					{
						if (!view.Table.Focused)
						{
							continue;
						}

						// The last selected cell is the starting point when several cells are
						// selected.
						var row = view.Table.SelectedCells.LastOrDefault();
						if (row == null)
						{
							return; //no selected cell
						}

						if (row.StartRowIndex == view.Table.RowCount - 1)
						{
							return;
						}

						// Deselects the current cell first so only the cell below ends up
						// selected.
						row.Selected = false;
						view.Table.SelectionManager.FindAdjacentSelectableCell(
								row, GridViewCellSearchDirection.Down, false)
							.Selected = true;
					}
				}
			};

			// Sets OK before closing so OnBeforeClose knows to validate.
			OkButton.Click += (sender, args) =>
			{
				DialogResult = DialogResult.OK;
				this.Close();
			};
			this.SetControl(layoutPanel);
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Chains split containers so every grid gets a pane. With two grids, index 0 goes in
		/// Panel1 and index 1 (the last) in Panel2. With three, index 1 goes in a new container
		/// nested as Panel2, and index 2 fills that container's Panel2.
		/// </summary>
		private SplitContainer InitializeSplitContainer()
		{
			var container = new HSplitContainer();
			var panel = container;
			for (int index = 0; index < _gridViews.Count; index++)
			{
				var box = InitializeGridViewGroupBox(_gridViews.Keys.ElementAt(index));
				if (index == (_gridViews.Count - 1))
				{
					panel.SetPanel2(box, false);
				}
				else
				{
					// For middle grids, a nested container takes the place of Panel2, and the grid
					// goes in its Panel1.
					if (index > 0)
					{
						var newContainer = new HSplitContainer();
						panel.SetPanel2(newContainer, false);
						panel = newContainer;
					}
					panel.SetPanel1(box, false);
				}
			}
			container.BorderStyle = BorderStyle.None;
			return container;
		}

		private GroupBox InitializeGridViewGroupBox(string name)
		{
			var group = new GroupBox(name);
			// Resets the grid's table before it is placed in the group box.
			_gridViews[name].ClearAndInitializeTable();
			group.SetControl(_gridViews[name].Table);
			return group;
		}

		private GroupBox InitializeModelGroupBox()
		{
			var group = new GroupBox(Gui.Locale.Model());
			// Widths for name label, name box, spacer, type label and type box: 0 means auto size,
			// 70 and 30 are percents, and -15 is 15 absolute units (see AddLayoutRow).
			group.SetControl(
				AddLayoutRow(new Control[] { new Label(Gui.Locale.ModelName()) { Alignment = Alignment.Far }, InitializeNameComboBox(), new Label(string.Empty), new Label(Gui.Locale.ModelType()) {Alignment = Alignment.Far}, InitializeModelTypeComboBox() }, new[] { 0, 70, -15, 0, 30 }));
			return group;
		}

		private TextBox InitializeNameComboBox()
		{
			_txtModelName = new TextBox();
			// Forwards through the field rather than binding a delegate directly, so the edit
			// constructor can swap the behaviour after the form is built.
			_txtModelName.TextFinalized += (sender, args) => { _nameChangeMethod(sender, args); };
			return _txtModelName;
		}

		private ComboBox InitializeModelTypeComboBox()
		{
			var items = new List<string>
			{
				"USER",
				"CZM",
				"CREEP",
				"HYPER",
				"ELASTIC",
				"SWELL",
				"SHIFT"
			};

			// Not text-editable, so ModelType is always one of the listed items.
			_cmbModelType = new ComboBox { IsTextEditable = false };
			foreach (var item in items)
			{
				_cmbModelType.AddItem(item);
			}
			_cmbModelType.Text = "USER";

			return _cmbModelType;
		}

		/// <summary>
		/// Lays controls out in one row, one column each. Without percents every column gets 100 /
		/// count percent (5 controls → 20 each). With percents, each entry picks that column's
		/// sizing: 0 gives auto size, a negative value gives an absolute size of its magnitude, and
		/// any other value is a percent.
		/// </summary>
		private static TableLayoutPanel AddLayoutRow(Control[] controls, int[] percents = null)
		{
			TableLayoutPanel panel = new TableLayoutPanel();
			panel.Rows.Add(TableLayoutSizeType.Percent, 100);
			for (int i = 0; i < controls.Count(); i++)
			{
				var layoutType = TableLayoutSizeType.Percent;
				var num = (100 / controls.Length);
				// Entries are read by position, so percents must be at least as long as controls.
				if (percents != null && percents[i] == 0)
				{
					layoutType = TableLayoutSizeType.Auto;
				}
				else if (percents != null && percents[i] < 0)
				{
					layoutType = TableLayoutSizeType.Absolute;
					num = -percents[i];
				}
				else if (percents != null)
				{
					layoutType = TableLayoutSizeType.Percent;
					num = percents[i];
				}

				panel.Columns.Add(layoutType, num);
				panel.Controls.Add(controls[i], 0, i);
			}
			return panel;
		}

		/// <summary>
		/// Accepts the name if no registered model has it, or if the match is the model being
		/// edited. For example, when editing "A", typing "A" again is accepted, while typing "B"
		/// that already exists shows an error and puts "A" back in the box.
		/// </summary>
		private void ValidateName(TextBoxTextFinalizedEventArgs args, CustomModel editModel)
		{
			var preexisting = CustomModelRegistry.Instance().GetModel(args.Text);
			if (preexisting == null || preexisting.ModelName == editModel.ModelName)
			{
				ModelName = args.Text;
				return;
			}

			ShowErrorMessage(Gui.Locale.InvalidName(args.Text));
			// ModelName still holds the last accepted name, since it was not updated above.
			_txtModelName.Text = ModelName; //set value back to prior value;
		}

		/// <summary>
		/// A name not found in the registry leaves the grids' contents as they are and makes them
		/// and the type box editable. A found name replaces both grids with that model's variables
		/// and locks them and the type box.
		/// </summary>
		private void LoadProperty(string name)
		{
			ModelName = name;
			var model = CustomModelRegistry.Instance().GetModel(name);
			if (model == null)
			{
				foreach (var view in _gridViews.Values)
				{
					view.ReadOnly = false;
				}
				_cmbModelType.Enabled = true;
				return;
			}
			_cmbModelType.Text = model.ModelType;
			_cmbModelType.Enabled = false;
			foreach (var keyValue in _gridViews)
			{
				// Routes each grid by its key; any key other than the coefficients key gets the
				// state variables.
				var variables = keyValue.Key == "Model Coefficients" ? model.Coefficients : model.StateVariables;
				keyValue.Value.Variables = variables;
				keyValue.Value.ReadOnly = true;
			}
		}
		#endregion

		#region PrebuiltDialog Overrides
		/// <summary>
		/// On form closing event that shows errors if the input details are not valid
		/// </summary>
		/// <param name="args">Arguments from the on before close event</param>
		protected override void OnBeforeClose(WindowCloseEventArgs args)
		{
			base.OnBeforeClose(args);
			// Validation runs only for an OK close. A failed validation stops the close, and the
			// result is reset to Cancel so a later close by another route is not treated as OK.
			args.InterruptClose = DialogResult == DialogResult.OK && !Validate();
			if (args.InterruptClose)
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		private static void ShowErrorMessage(string message)
		{
			MessageBox.Show(_currentForm, message, "Error", MessageBoxType.Critical);
		}

		/// <summary>
		/// Checks run in order, and the first failure shows one error and returns false: empty
		/// name, both grids without variables, then each grid's own validation.
		/// </summary>
		private bool Validate()
		{
			if (string.IsNullOrEmpty(_txtModelName.Text))
			{
				ShowErrorMessage(Gui.Locale.CanNotBeEmpty(Gui.Locale.ModelName()));
				return false;
			}

			//If both tables are empty, return false
			if (_gridViews.Aggregate(0, (acc, keyValue) => acc + keyValue.Value.Variables.Count) == 0)
			{
				// Triggered when the combined row count of both grids is zero; one grid alone may
				// be empty.
				ShowErrorMessage(Gui.Locale.EmptyTablesError);
				return false;
			}

			// Only the first failing grid's message is kept; the loop stops there.
			var tableWithError = string.Empty;
			ValidationObject result;
			foreach (var gridView in _gridViews.Values)
			{
				result = gridView.Validate();
				if (!result.IsValid)
				{
					tableWithError = result.ErrorMessage;
					break;
				}
			}

			if (!string.IsNullOrEmpty(tableWithError))
			{
				ShowErrorMessage(Gui.Locale.InvalidTable(tableWithError));
				return false;
			}

			return true;
		}
		#endregion

		#region Nested types

		/// <summary>
		/// Grid wrapper whose rows are built by CustomModelRowFactory and read back as
		/// CustomVariable objects.
		/// </summary>
		private sealed class VariableGridView : DeletableGridView<CustomVariable, object>
		{
			internal VariableGridView(GridView view, string dataColumnName)
				: base(view, true)
			{
				RowFactory = new CustomModelRowFactory(dataColumnName);
			}

			public List<CustomVariable> Variables
			{
				get
				{
					// Rows whose header cell shows "*" and the row at index 0 are skipped; every
					// other row becomes one variable.
					return
						Table.Rows
							.Where(row => ((GridViewCell)row.HeaderCell).Text != "*" && row.Index != 0)
							.Select(row => CustomVariableFromRow(row.Index))
							.ToList();
				}
				set
				{
					// The table is cleared with the edit row turned off, and the edit row is
					// turned back on before the new variables are added, one row each.
					HasEditRow = false;
					ClearAndInitializeTable();
					HasEditRow = true;

					foreach (var variable in value)
					{
						AddRow(variable);
					}
				}
			}

			/// <summary>
			/// Starts from a variable with Independent set to false, then lets each cell in the row
			/// that implements IWritableCell set its own field; other cells are skipped.
			/// </summary>
			CustomVariable CustomVariableFromRow(int rowIndex)
			{
				var variable = new CustomVariable { Independent = false };
				for (int i = 0; i < Table.ColumnCount; i++)
				{
					var cell = Table.Cells[rowIndex, i] as IWritableCell;
					if (cell != null)
					{
						cell.WriteToCustomVar(variable);
					}
				}
				return variable;
			}
		}

		/// <summary>
		/// Integer cell for column 0. The parameterless constructor is the factory prototype, and
		/// CreateCell builds the cell for each row.
		/// </summary>
		private sealed class IndexCell : CustomTextCell<int>, IWritableCell, ICellFactory<CustomVariable>
		{
			/// <summary>
			/// Parses with NumberStyles.Any in the current culture; the last argument, 0, is the
			/// cell's empty value.
			/// </summary>
			public IndexCell() : base(string.Empty, false, true, false, str => int.Parse(str, NumberStyles.Any, CultureInfo.CurrentCulture), OptionsHelper.GetDisplayString, 0)
			{
				ValidationErrorMessageBase = Gui.Locale.InvalidValue();
				ColumnDuplicateErrorMessage = Gui.Locale.MustBeUnique(Gui.Locale.Indexes());
			}

			private IndexCell(CustomVariable data, GridViewRow row, GridViewColumn column)
				: base(data == null ? string.Empty : OptionsHelper.GetDisplayString(data.Index), false, true, false, str => int.Parse(str, NumberStyles.Any, CultureInfo.CurrentCulture), OptionsHelper.GetDisplayString, 0)
			{
				// The error message names the cell by 1-based row number and alphabetic column
				// label, so row index 2 shows as row 3.
				ValidationErrorMessageBase = Gui.Locale.InvalidCellAtIndex((row.Index + 1).ToString(),
																		   IDManager.GetAlphabeticLabelFromIndex(
																			   column.Index));
				ColumnDuplicateErrorMessage = Gui.Locale.MustBeUnique(Gui.Locale.Indexes());
			}

			public void WriteToCustomVar(CustomVariable variable)
			{
				variable.Index = Value;
			}

			public int Width => 40;
			public int Index => 0;
			public string RowHeaderName => string.Empty;
			public string ColumnHeaderName => Gui.Locale.IndexColumn();

			public override ValidationObject Validate()
			{
				var result = base.Validate();
				if (!result.IsValid)
				{
					return result;
				}

				// Runs after the base checks pass: 0 or -3 fails as not positive, with StopChange
				// set.
				if (Value <= 0)
				{
					result = new ValidationObject { IsValid = false, Message = ValidationErrorMessageBase, Reason = Gui.Locale.MustBePositive(), StopChange = true };
				}

				return result;
			}

			public GridViewCell CreateCell(CustomVariable data, GridViewRow row, GridViewColumn column)
			{
				return new IndexCell(data, row, column);
			}
		}

		private sealed class NameCell : CustomTextCell<string>, IWritableCell, ICellFactory<CustomVariable>
		{

			/// <summary>
			/// Text cell for column 1; values pass through unchanged in both directions.
			/// </summary>
			public NameCell() : base(string.Empty, false, true, false, str => str, str => str, null)
			{
				ValidationErrorMessageBase = Gui.Locale.InvalidValue();
				ColumnDuplicateErrorMessage = Gui.Locale.MustBeUnique(Gui.Locale.VariableNames);
			}

			private NameCell(CustomVariable data, GridViewRow row, GridViewColumn column) : base(data == null ? string.Empty : data.Name, false, true, false, str => str, str => str, null)
			{
				ValidationErrorMessageBase = Gui.Locale.InvalidCellAtIndex((row.Index + 1).ToString(),
																		   IDManager.GetAlphabeticLabelFromIndex(
																			   column.Index));
				ColumnDuplicateErrorMessage = Gui.Locale.MustBeUnique(Gui.Locale.VariableNames);
			}

			public void WriteToCustomVar(CustomVariable variable)
			{
				variable.Name = Text;
			}

			public int Width => 125;
			public int Index => 1;
			public string RowHeaderName => string.Empty;
			public string ColumnHeaderName => Gui.Locale.NameColumn;

			public GridViewCell CreateCell(CustomVariable data, GridViewRow row, GridViewColumn column)
			{
				return new NameCell(data, row, column);
			}
		}

		/// <summary>
		/// Numeric cell for column 4, whose header comes from the grid (default value or initial
		/// state).
		/// </summary>
		private sealed class DataCell : CustomTextCell<double>, IWritableCell, ICellFactory<CustomVariable>
		{
			/// <summary>
			/// Sentinel for an empty cell: a cell holding exactly this value shows blank text.
			/// </summary>
			private const double EmptyValue = 7.888609052210118e-31;

			private string _columnName = Gui.Locale.DefaultValue();

			public DataCell(string columnName) : base(string.Empty, false, false, true, str => double.Parse(str, NumberStyles.Any, CultureInfo.CurrentCulture), OptionsHelper.GetDisplayString, EmptyValue)
			{
				_columnName = columnName;
			}

			private DataCell(CustomVariable data, GridViewRow row, GridViewColumn column) : base(string.Empty, false, false, true, str => double.Parse(str, NumberStyles.Any, CultureInfo.CurrentCulture), OptionsHelper.GetDisplayString, EmptyValue)
			{
				ValidationErrorMessageBase = Gui.Locale.InvalidCellAtIndex((row.Index + 1).ToString(),
																		   IDManager.GetAlphabeticLabelFromIndex(
																			   column.Index));
				// Tracks the row's show checkbox; a row with no data counts as shown.
				_allowEmpty = data == null || data.Show;
				Value = data != null ? data.Data : EmptyValue;
				// A variable whose Data equals the sentinel is shown as a blank cell, not as a
				// number.
				Text = (Value == EmptyValue) ? string.Empty : OptionsHelper.GetDisplayString(Value);
			}

			/// <summary>
			/// Keeps _allowEmpty in step when the show checkbox in the same row changes.
			/// </summary>
			public override void RowChanged(GridViewCell cell)
			{
				if (cell is ShowCell)
				{
					_allowEmpty = ((ShowCell)cell).Checked;
				}
			}

			public void WriteToCustomVar(CustomVariable variable)
			{
				variable.Data = Value;
			}

			public int Width => 80;
			public int Index => 4;
			public string RowHeaderName => string.Empty;

			public string ColumnHeaderName
			{
				get { return _columnName; }
				set { _columnName = value; }
			}

			public GridViewCell CreateCell(CustomVariable data, GridViewRow row, GridViewColumn column)
			{
				return new DataCell(data, row, column);
			}
		}

		/// <summary>
		/// Drop-down for column 2 that shows localized quantity names and stores the untranslated
		/// name.
		/// </summary>
		private sealed class QuantityCell : CustomDropDownCell, IWritableCell, ICellFactory<CustomVariable>
		{
			public QuantityCell() : base(new List<string> { string.Empty }, string.Empty, false, false)
			{
				ValidationErrorMessageBase = Gui.Locale.InvalidValue();
			}

			/// <summary>
			/// Per-row cells list every localized quantity; a new row defaults to the localized
			/// "Dimensionless".
			/// </summary>
			private QuantityCell(CustomVariable data, GridViewRow row, GridViewColumn column) : base(TranslatedQuantities.Keys.ToList(), data == null ? Message.FormatWithContext("Melviren.Units.GUI", "Dimensionless") : Message.FormatWithContext("Melviren.Units.GUI", data.Quantity), false, false)
			{
				TextEditable = true;
				ValidationErrorMessageBase = Gui.Locale.InvalidCellAtIndex((row.Index + 1).ToString(),
																		   IDManager.GetAlphabeticLabelFromIndex(
																			   column.Index));
			}

			private static readonly Dictionary<string, string> _translatedQuantities;

			private static Dictionary<string, string> TranslatedQuantities
			{
				get { return _translatedQuantities; }
			}

			public override string Value
			{
				get
				{
					// Maps the shown text back to its untranslated name. Text with no match, such
					// as a typed value, is returned as is.
					return TranslatedQuantities.ContainsKey(Text) ? TranslatedQuantities[Text] : Text;
				}
			}

			/// <summary>
			/// Builds the localized-to-untranslated map once for all quantity cells. Names are
			/// sorted first, so the drop-down keys follow that order, and each localized name must
			/// be distinct because Dictionary.Add throws on a repeated key.
			/// </summary>
			static QuantityCell()
			{
				_translatedQuantities = new Dictionary<string, string>();
				var dimensionNames = UnitsManagerWrapper.GetQuantityNames().ToList();
				dimensionNames.Sort();
				foreach (string item in dimensionNames)
				{
					_translatedQuantities.Add(Message.FormatWithContext("Melviren.Units.GUI", item), item);
				}				
			}

			public void WriteToCustomVar(CustomVariable variable)
			{
				variable.Quantity = Value;
			}

			public int Width => 100;
			public int Index => 2;
			public string RowHeaderName => string.Empty;
			public string ColumnHeaderName => Gui.Locale.QuantityTypeColumn();

			public GridViewCell CreateCell(CustomVariable data, GridViewRow row, GridViewColumn column)
			{
				return new QuantityCell(data, row, column);
			}
		}

		/// <summary>
		/// Drop-down for column 3 whose choices depend on the quantity chosen in the same row.
		/// </summary>
		private sealed class UnitCell : CustomDropDownCell, IWritableCell, ICellFactory<CustomVariable>
		{
			public UnitCell() : base(new List<string>(), string.Empty, false, false)
			{
			}

			private UnitCell(CustomVariable data, GridViewRow row, GridViewColumn column) : base(new List<string> { string.Empty }, string.Empty, false, false)
			{
				ValidationErrorMessageBase = Gui.Locale.InvalidCellAtIndex((row.Index + 1).ToString(),
																		   IDManager.GetAlphabeticLabelFromIndex(
																			   column.Index));
				TextEditable = true;
				if (data != null)
				{
					// Loads the units of the stored quantity and selects the stored unit.
					Items = UnitsManagerWrapper.GetQuantityUnits(data.Quantity).ToList();
					Text = data.Units;
				}
				else
				{
					Items = new List<string> { string.Empty };
					Text = string.Empty;
				}

			}

			public override void RowChanged(GridViewCell cell)
			{
				if (cell is QuantityCell)
				{
					var quantityCell = (QuantityCell)cell;
					// Uses QuantityCell.Value, the untranslated name, to look up units.
					Items = UnitsManagerWrapper.GetQuantityUnits(quantityCell.Value).ToList();
					// Keeps the current unit if the new quantity still offers it, otherwise picks
					// the first unit in the list.
					if (!Items.Contains(Text))
					{
						Text = Items[0];
					}
				}
			}

			public override string Value => Text;

			public void WriteToCustomVar(CustomVariable variable)
			{
				variable.Units = Text;
			}

			public int Width => 50;
			public int Index => 3;
			public string RowHeaderName => string.Empty;
			public string ColumnHeaderName => Gui.Locale.UnitsColumn();

			public GridViewCell CreateCell(CustomVariable data, GridViewRow row, GridViewColumn column)
			{
				return new UnitCell(data, row, column);
			}
		}

		/// <summary>
		/// Checkbox for column 5; it feeds DataCell through RowChanged.
		/// </summary>
		private sealed class ShowCell : CustomBoxCell, IWritableCell, ICellFactory<CustomVariable>
		{
			public ShowCell()
			{
			}

			private ShowCell(CustomVariable data, GridViewRow row, GridViewColumn column)
			{
				// New rows start checked; existing rows take the variable's Show flag.
				Checked = data == null || data.Show;
			}

			public void WriteToCustomVar(CustomVariable variable)
			{
				variable.Show = Checked;
			}

			public int Width => 20;
			public int Index => 5;
			public string RowHeaderName => string.Empty;
			public string ColumnHeaderName => Gui.Locale.HiddenColumn();

			public GridViewCell CreateCell(CustomVariable data, GridViewRow row, GridViewColumn column)
			{
				return new ShowCell(data, row, column);
			}
		}

		/// <summary>
		/// Builds one grid row from a CustomVariable (or null for a blank row) by asking each
		/// prototype to create its cell in its own column.
		/// </summary>
		private class CustomModelRowFactory : RowFactory<CustomVariable>
		{
			private readonly string _dataColumnName;
			public CustomModelRowFactory(string dataColumnName)
			{
				_dataColumnName = dataColumnName;
				// Each prototype's Index is its column: index 0, name 1, quantity 2, unit 3, data
				// 4, show 5.
				CellFactories = new List<ICellFactory<CustomVariable>>
				{
					new IndexCell(),
					new NameCell(),
					new QuantityCell(),
					new UnitCell(),
					new DataCell(dataColumnName),
					new ShowCell()
				};
			}

			/// <summary>
			/// Override of the rowfactory create cells function that passes the variable data as an argument for the cell constructors. 
			/// </summary>
			/// <param name="view">GridView to add cells to</param>
			/// <param name="data">Custom variable with information about the cells</param>
			public override void CreateCells(GridView view, CustomVariable data)
			{
				var row = view.Rows.Add();
				UnitCell unitCell = null;
				DataCell dataCell = null;
				ShowCell showCell = null;
				foreach (var cellFactory in CellFactories)
				{
					// Adds columns until the prototype's column exists. For example, an empty grid
					// gains five columns before the data cell at index 4 is placed.
					while (cellFactory.Index >= view.ColumnCount)
					{
						view.Columns.Add();
					}

					var column = view.Columns[cellFactory.Index];
					var cell = cellFactory.CreateCell(data, row, column);
					if (cell is UnitCell)
					{
						unitCell = (UnitCell)cell;
					}
					else if (cell is DataCell)
					{
						dataCell = (DataCell)cell;
					}
					else if (cell is ShowCell)
					{
						showCell = (ShowCell)cell;
					}

					// The per-row DataCell constructor keeps only the field's default header, so
					// the factory's column name is copied onto it here.
					if (dataCell != null)
					{
						dataCell.ColumnHeaderName = _dataColumnName;
					}

					view.Cells.SetCell(row.Index, column.Index, cell);
				}
			}
		}

		/// <summary>
		/// Lets CustomVariableFromRow pull fields from any cell type without knowing which column
		/// it is in.
		/// </summary>
		private interface IWritableCell
		{
			void WriteToCustomVar(CustomVariable variable);
		}
		#endregion
	}
}
