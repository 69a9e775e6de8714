using Melmedex.UI.Toolkit;
using System;
using System.Collections.Generic;
using System.Linq;
using Color = Melmedex.Utilities.Color;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;
using Melmedex.UI.Views;

namespace Melmedex.EngineeringData.GUI.DialogBoxes
{
    // IUniqueCell, IValidatableCell and ICustomCell are built once, from CellFactory.cs (the same members, and
    // IUniqueCell there also gives RowUnique and ColumnUnique, which the cells below implement).
#if CUSTOMCELLS_OWN_INTERFACES
    #region Interfaces
    /// <summary>
    /// Contract for cells that take part in row or column duplicate checks; the grid sets the
    /// duplicate flags and the cell decides whether they make it invalid.
    /// </summary>
    interface IUniqueCell
    {
        string ColumnDuplicateErrorMessage { get; set; }
        string RowDuplicateErrorMessage { get; set; }
        bool IsRowDuplicate { get; set; }
        bool IsColumnDuplicate { get; set; }

        /// <summary>
        /// When true, the cell is left out of duplicate grouping entirely, so its text never counts
        /// toward a duplicate.
        /// </summary>
        bool Ignore { get; }

        ValidationObject ValidateAndSetColor();
    }

    interface IValidatableCell
    {
        ValidationObject Validate();
        ValidationObject ValidateAndSetColor();
        Color ValidColor { get; }
        string ValidationErrorMessageBase { get; }
    }

    interface ICustomCell
    {
        void RowChanged(GridViewCell cell);
        void ColumnChanged(GridViewCell cell);
    }
    #endregion
#endif

    #region Cells
    /// <summary>
    /// Text cell that converts its text to a T and back on every validation, so accepted input is
    /// rewritten in the converter's canonical form.
    /// </summary>
    internal abstract class CustomTextCell<T> : GridViewTextCell, ICustomCell, IUniqueCell, IValidatableCell
    {
        protected readonly T _defaultValue;
        protected readonly Func<string, T> _convertToValue;
        protected readonly Func<T, string> _convertFromValue;
        protected bool _allowEmpty;

        protected CustomTextCell(string text, bool rowUnique, bool columnUnique,
            bool allowEmpty, Func<string, T> convertToMethod, Func<T, string> convertFromMethod,
            T defaultValue = default) : base(text)
        {
            _convertToValue = convertToMethod;
            _convertFromValue = convertFromMethod;
            _defaultValue = defaultValue;
            _allowEmpty = allowEmpty;

            RowUnique = rowUnique;
            ColumnUnique = columnUnique;
        }

        protected T Value { get; set; }

        protected override void OnReadOnlyChanged(EventArgs args)
        {
            base.OnReadOnlyChanged(args);
            // Read-only cells always take the read-only colour; an editable cell is coloured by a
            // fresh Validate, which may also rewrite Text.
            BackColor = ReadOnly ? TableView.ReadOnlyCellColor : Validate().IsValid
                ? ValidColor
                : TableView.UnderdefinedColor;
        }

        public virtual void RowChanged(GridViewCell cell)
        {
        }

        public virtual void ColumnChanged(GridViewCell cell)
        {
        }

        /// <summary>
        /// Type errors set StopChange so the edit is rolled back; empty and duplicate failures
        /// leave StopChange false, so the text stays and the cell is only coloured.
        /// </summary>
        public virtual ValidationObject Validate()
        {
            var validation = new ValidationObject
            {
                IsValid = !string.IsNullOrEmpty(this.Text) || _allowEmpty,
                StopChange = false,
                Message = ValidationErrorMessageBase,
                Reason = Melmedex.EngineeringData.Gui.Locale.EmptyCell()
            };

            // An empty text with allowEmpty false leaves Value unchanged and returns invalid with
            // the empty-cell reason.
            if (string.IsNullOrEmpty(this.Text))
            {
                if (_allowEmpty)
                {
                    Value = _defaultValue;
                }
            }
            else
            {
                try
                {
                    Value = _convertToValue(Text);
                    // A converter may signal rejection by returning null instead of throwing; both
                    // paths give the same invalid-type result.
                    if (Value == null)
                    {
                        validation.IsValid = false;
                        validation.StopChange = true;
                        validation.Message = ValidationErrorMessageBase;
                        validation.Reason = Melmedex.EngineeringData.Gui.Locale.InvalidType(typeof(T).ToString(), Text);
                    }
                    // Runs even when Value is null, so the converter back to text must accept null
                    // or the catch below reports an invalid type.
                    this.Text = _convertFromValue(Value);
                }
                catch (Exception)
                {
                    validation.IsValid = false;
                    validation.StopChange = true;
                    validation.Message = ValidationErrorMessageBase;
                    validation.Reason = Melmedex.EngineeringData.Gui.Locale.InvalidType(typeof(T).ToString(), Text);
                }
            }

            // Type and emptiness failures take priority over duplicate failures.
            if(!validation.IsValid)
            {
                return validation;
            }

            // A duplicate flag counts only if the cell was built as unique in that direction; a
            // column duplicate is reported ahead of a row duplicate when both hold.
            if ((IsColumnDuplicate && ColumnUnique) ||
                (IsRowDuplicate && RowUnique))
            {
                validation = new ValidationObject
                {
                    IsValid = false,
                    Message = ValidationErrorMessageBase,
                    Reason = (IsColumnDuplicate && ColumnUnique) ? ColumnDuplicateErrorMessage : RowDuplicateErrorMessage,
                    StopChange = false
                };
                return validation;
            }
            return validation;
        }

        public ValidationObject ValidateAndSetColor()
        {
            var valid = Validate();
            if (valid.IsValid)
            {
                TableUtility.SetCellValid(this);
            }
            else
            {
                TableUtility.SetCellInvalid(this, valid.ErrorMessage);
            }
            return valid;
        }

        public virtual Color ValidColor => TableView.ReadWriteCellColor;

        public string ValidationErrorMessageBase { get; protected set; }

        public string ColumnDuplicateErrorMessage { get; set; }

        public string RowDuplicateErrorMessage { get; set; }

        public bool IsRowDuplicate { get; set; }

        public bool IsColumnDuplicate { get; set; }

        public bool Ignore { get; protected set; }

        public bool RowUnique { get; protected set; }

        public bool ColumnUnique { get; protected set; }
    }

    /// <summary>
    /// Drop-down cell whose text must be one of its items unless the cell is read-only.
    /// </summary>
    internal abstract class CustomDropDownCell : GridViewDropDownCell, IUniqueCell, IValidatableCell, ICustomCell
    {
        List<string> _items;

        protected CustomDropDownCell(List<string> items, string text, bool rowUnique, bool columnUnique) : base(text)
        {
            Items = items;
            ValidationErrorMessageBase = Melmedex.EngineeringData.Gui.Locale.InvalidSelection();
            RowUnique = rowUnique;
            ColumnUnique = columnUnique;
        }

        protected override void OnReadOnlyChanged(EventArgs args)
        {
            base.OnReadOnlyChanged(args);
            BackColor = ReadOnly ? TableView.ReadOnlyCellColor : Validate().IsValid
                ? ValidColor
                : TableView.UnderdefinedColor;
        }

        protected List<string> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                // A null or empty list becomes a single empty item, so the drop-down always has an
                // entry and an empty text still validates.
                if (_items == null || _items.Count == 0)
                {
                    _items = new List<string>() { string.Empty };
                }
                ItemList = _items.Select(item => new GridViewDropDownItem(item)).ToArray();
                // Validates right away so a new item list is checked against the current text; the
                // result is not used to recolour here.
                Validate();
            }
        }

        public abstract string Value { get; }

        public virtual void RowChanged(GridViewCell cell)
        {
        }

        public virtual void ColumnChanged(GridViewCell cell)
        {
        }

        public virtual ValidationObject Validate()
        {
            var validation = new ValidationObject
            {
                IsValid = Items.Contains(this.Text) || this.ReadOnly,
                StopChange = true,
                Message = ValidationErrorMessageBase,
                Reason = string.Empty
            };

            if (!validation.IsValid)
            {
                return validation;
            }

            if((IsColumnDuplicate && ColumnUnique) ||
                (IsRowDuplicate && RowUnique))
            {
                validation = new ValidationObject
                {
                    IsValid = false,
                    Message = ValidationErrorMessageBase,
                    Reason = (IsColumnDuplicate && ColumnUnique) ? ColumnDuplicateErrorMessage : RowDuplicateErrorMessage,
                    StopChange = false
                };
                return validation;
            }

            return validation;
        }

        public ValidationObject ValidateAndSetColor()
        {
            var valid = Validate();
            if (valid.IsValid)
            {
                TableUtility.SetCellValid(this);
            }
            else
            {
                TableUtility.SetCellInvalid(this, valid.ErrorMessage);
            }
            return valid;
        }

        public virtual Color ValidColor => TableView.ReadWriteCellColor;

        public string ValidationErrorMessageBase { get; protected set; }

        public string ColumnDuplicateErrorMessage { get; set; }

        public string RowDuplicateErrorMessage { get; set; }

        public bool IsRowDuplicate { get; set; }

        public bool IsColumnDuplicate { get; set; }

        public bool Ignore { get; protected set; } = false;

        public bool RowUnique { get; protected set; }

        public bool ColumnUnique { get; protected set; }
    }
    #endregion

    #region View
    /// <summary>
    /// Wraps a GridView, validates edits, tracks duplicates, and optionally keeps a trailing "*"
    /// row for entering new data.
    /// </summary>
    internal class CustomGridView<TRow, TColumn> where TRow : class where TColumn : class
    {
        internal CustomGridView(GridView view, bool hasEditRow, bool isReadonly = false)
        {
            Table = view;

            view.AfterCellEdit += OnCellChanged;
            Table.ColumnHeadersVisible = true;
            Table.RowHeadersVisible = true;
            Table.Rows.HeaderColumn.MinimumWidth = 100;
            HasEditRow = hasEditRow;
            IsReadonly = isReadonly;
        }

        public GridView Table { get; private set; }

        protected ICellsFactory<TRow> RowFactory { get; set; }

        protected ICellsFactory<TColumn> ColumnFactory { get; set; }

        /// <summary>
        /// After an edit, recomputes duplicate flags for the edited cell's row and column, then
        /// notifies and revalidates every cell in both.
        /// </summary>
        protected void FireColumnRowChanged(GridViewCellEditEventArgs args)
        {
            int columnPosition = args.Cell.StartColumnIndex;
            int rowPosition = args.Cell.StartRowIndex;

            CheckColumnForDuplicates(Table.Columns[args.Cell.StartColumnIndex]);
            CheckRowForDuplicates(Table.Rows[args.Cell.StartRowIndex]);

            foreach (var row in Table.Rows)
            {
                GridViewCell cell = Table.Cells[row.Index, columnPosition];

                ICustomCell customColumnChanged = cell as ICustomCell;
                customColumnChanged?.ColumnChanged(args.Cell);

                // The trailing edit row is skipped in the column pass so the blank entry row is
                // not coloured as invalid.
                if (!HasEditRow || row.Index != Table.RowCount - 1)
                {
                    IValidatableCell checkColumnValues = cell as IValidatableCell;
                    checkColumnValues?.ValidateAndSetColor();
                }
            }

            foreach (var column in Table.Columns)
            {
                GridViewCell cell = Table.Cells[rowPosition, column.Index];

                ICustomCell customRowChanged = cell as ICustomCell;
                customRowChanged?.RowChanged(args.Cell);

                IValidatableCell checkRowValues = cell as IValidatableCell;
                checkRowValues?.ValidateAndSetColor();
            }
        }

        /// <summary>
        /// Handles a finished edit: grows the edit row, applies and validates the new value, and
        /// rolls it back on a blocking error.
        /// </summary>
        internal virtual void OnCellChanged(object sender, GridViewCellEditEventArgs args)
        {
            IValidatableCell valueCell = args.Cell as IValidatableCell;

            // Editing the "*" row turns it into a numbered data row and appends a fresh "*" row,
            // so the edit row always stays last.
            if (HasEditRow == true && args.Cell.StartRowIndex == Table.RowCount - 1)
            {
                Table.BeginUpdate();
                Table.SuspendLayout();
                try
                {
                    AddEditRow(args);
                }
                finally
                {
                    Table.ResumeLayout();
                    Table.EndUpdate();
                }
            }

            if (valueCell != null)
            {
                string lastValue = args.Cell.Text;
                // The new value is written to the cell before validation because Validate reads
                // Text, not the event value.
                args.Cell.Text = args.Value.ToString();

                bool isRowDuplicate = false;
                bool isColumnDuplicate = false;

                // Duplicate flags are cleared for the check so a type error is judged on its own
                // and not masked by a stale duplicate.
                IUniqueCell uniqueCell = args.Cell as IUniqueCell;
                if (uniqueCell != null)
                {
                    isRowDuplicate = uniqueCell.IsRowDuplicate;
                    isColumnDuplicate = uniqueCell.IsColumnDuplicate;
                    uniqueCell.IsRowDuplicate = false;
                    uniqueCell.IsColumnDuplicate = false;
                }

                var validation = valueCell.ValidateAndSetColor();

                // Blocking errors restore the previous text, recolour for it, cancel the edit and
                // tell the user; duplicate checks are then skipped.
                if (!validation.IsValid && validation.StopChange)
                {
                    args.Cell.Text = lastValue;
                    if (uniqueCell != null)
                    {
                        uniqueCell.IsRowDuplicate = isRowDuplicate;
                        uniqueCell.IsColumnDuplicate = isColumnDuplicate;
                    }
                    valueCell.ValidateAndSetColor();
                    args.CancelEdit = true;
                    MessageBox.Show(validation.ErrorMessage);
                    return;
                }
                else
                {
                    if (uniqueCell != null)
                    {
                        // The saved flags come back for non-blocking results; FireColumnRowChanged
                        // recomputes them from the current texts.
                        uniqueCell.IsRowDuplicate = isRowDuplicate;
                        uniqueCell.IsColumnDuplicate = isColumnDuplicate;
                    }
                }
            }

            FireColumnRowChanged(args);
            Table.Refresh();
            Table.Update();
        }

        /// <summary>
        /// Whole-table check: recomputes all duplicate flags first, then combines every validatable
        /// cell result except those in the edit row.
        /// </summary>
        internal virtual ValidationObject Validate()
        {
            foreach (var row in Table.Rows)
            {
                if (!HasEditRow || (row.Index != Table.RowCount - 1))
                {
                    CheckRowForDuplicates(row);
                }
            }

            foreach (var column in Table.Columns)
            {
                CheckColumnForDuplicates(column);
            }

            var validationInit = new ValidationObject()
            {
                IsValid = true,
                StopChange = false,
                Message = string.Empty,
            };

            return Table.Cells.Aggregate(validationInit, (acc, cell) =>
            {
                if (!(cell is IValidatableCell validatableCell))
                {
                    return acc;
                }

                if (HasEditRow == true && cell.StartRowIndex == Table.RowCount - 1)
                {
                    return acc;
                }

                return acc.Combine(validatableCell.ValidateAndSetColor());
            });
        }

        /// <summary>
        /// Clears and rebuilds headers; the edit row is added before ReadOnly is reapplied so
        /// read-only mode can remove it.
        /// </summary>
        internal virtual void ClearAndInitializeTable()
        {
            Table.Rows.Clear();
            Table.Columns.Clear();

            RowFactory.CreateHeaderCells(Table);

            if (HasEditRow == true)
            {
                AddRow(null);
            }

            // Reapplies the stored flag so new cells get the current read-only state.
            ReadOnly = IsReadonly;
        }

        /// <summary>
        /// Setting this marks every cell and adds or removes the trailing "*" row; the "*" header
        /// text is how the edit row is recognised.
        /// </summary>
        public virtual bool ReadOnly
        {
            get
            {
                return IsReadonly;
            }
            set
            {
                foreach (GridViewCell cell in Table.Cells)
                {
                    cell.ReadOnly = value;
                }
                IsReadonly = value;

                // Only a row whose header is "*" is removed, so data rows are never dropped when
                // switching to read-only.
                if (value == true && Table.RowCount > 0 && Table.Rows.Last().HeaderCell.Text == "*")
                {
                    Table.Rows.RemoveAt(Table.RowCount - 1);
                }
                else
                {
                    if (value == false && HasEditRow == true)
                    {
                        // Guards against adding a second "*" row when one already exists.
                        if (Table.RowCount == 0 || Table.Rows.Last().HeaderCell.Text != "*")
                        {
                            AddRow(null);
                        }
                    }
                }
            }
        }

        public virtual void ResizeToContent()
        {
            foreach (GridViewColumn column in Table.Columns)
            {
                column.ResizeToContents();
            }
        }

        /// <summary>
        /// A null data argument creates the blank edit row and labels it "*".
        /// </summary>
        public virtual void AddRow(TRow data)
        {
            Table.BeginUpdate();
            Table.SuspendLayout();
            try
            {
                RowFactory.CreateCells(Table, data);
            }
            finally
            {
                Table.ResumeLayout();
                Table.EndUpdate();
            }

            // Checkboxes raise no AfterCellEdit, so each new checkbox cell routes its Toggled
            // event through OnCellChanged with its checked state as the value.
            var checkboxes = from column in Table.Columns
                             select Table.Cells[Table.RowCount - 1, column.Index] into cell
                             where cell is GridViewCheckBoxCell
                             select cell;
            foreach (GridViewCheckBoxCell cell in checkboxes)
            {
                cell.Toggled += (sender, args) =>
                {
                    OnCellChanged(sender, new GridViewCellEditEventArgs(cell, cell.Checked));
                };
            }

            if (data == null)
            {
                Table.Rows.Last().HeaderCell.Text = "*";
            }
        }

        public virtual void AddColumn(TColumn data)
        {
            Table.BeginUpdate();
            Table.SuspendLayout();
            try
            {
                ColumnFactory.CreateCells(Table, data);
            }
            finally
            {
                Table.ResumeLayout();
                Table.EndUpdate();
            }

            var checkboxes = from row in Table.Rows
                             select Table.Cells[row.Index, Table.ColumnCount - 1] into cell
                             where cell is GridViewCheckBoxCell
                             select cell;
            foreach (GridViewCheckBoxCell cell in checkboxes)
            {
                cell.Toggled += (sender, args) =>
                {
                    OnCellChanged(sender, new GridViewCellEditEventArgs(cell, cell.Checked));
                };
            }
        }

        /// <summary>
        /// The old edit row is given its 1-based number; for example, editing row index 3 labels it
        /// "4" before a new "*" row is added.
        /// </summary>
        void AddEditRow(GridViewCellEditEventArgs args)
        {
            Table.Rows[args.Cell.EndRowIndex].HeaderCell.Text = (args.Cell.EndRowIndex + 1).ToString();
            AddRow(null);
            Table.Rows.Last().HeaderCell.Text = "*";
        }

        /// <summary>
        /// Groups this column's unique cells by exact text; every cell in a group of two or more is
        /// flagged, others are cleared, and all are revalidated.
        /// </summary>
        protected void CheckColumnForDuplicates(GridViewColumn column)
        {
            Dictionary<string, List<IUniqueCell>> cellsInRow = new Dictionary<string, List<IUniqueCell>>();

            foreach (var row in Table.Rows)
            {
                if (!HasEditRow || (row.Index != Table.RowCount - 1))
                {
                    GridViewCell cell = Table.Cells[row.Index, column.Index];

                    if (cell is IUniqueCell uniqueCell && (!uniqueCell.Ignore))
                    {
                        List<IUniqueCell> cells;

                        // Texts are compared case-sensitively as plain strings, so "A" and "a" are
                        // not duplicates; two empty texts are.
                        if (!cellsInRow.TryGetValue(cell.Text, out cells))
                        {
                            cells = new List<IUniqueCell>();
                            cellsInRow.Add(cell.Text, cells);
                        }

                        cells.Add(uniqueCell);
                    }
                }
            }

            foreach (List<IUniqueCell> cells in cellsInRow.Values)
            {
                foreach (IUniqueCell cell in cells)
                {
                    cell.IsColumnDuplicate = cells.Count > 1;
                    cell.ValidateAndSetColor();
                }
            }
        }

        protected void CheckRowForDuplicates(GridViewRow row)
        {
            // The edit row is never checked, so its blank cells never flag each other as
            // duplicates.
            if (HasEditRow && row.Index == Table.RowCount - 1)
            {
                return;
            }

            Dictionary<string, List<IUniqueCell>> cellsInRow = new Dictionary<string, List<IUniqueCell>>();

            foreach (var column in Table.Columns)
            {
                GridViewCell cell = Table.Cells[row.Index, column.Index];

                if (cell is IUniqueCell uniqueCell && !uniqueCell.Ignore)
                {
                    List<IUniqueCell> cells;

                    if (!cellsInRow.TryGetValue(cell.Text, out cells))
                    {
                        cells = new List<IUniqueCell>();
                        cellsInRow.Add(cell.Text, cells);
                    }

                    cells.Add(uniqueCell);
                }
            }

            foreach (List<IUniqueCell> cells in cellsInRow.Values)
            {
                foreach (IUniqueCell cell in cells)
                {
                    cell.IsRowDuplicate = cells.Count > 1;
                    cell.ValidateAndSetColor();
                }
            }
        }

        public bool HasEditRow;
        protected bool IsReadonly;
    }
    #endregion
}
