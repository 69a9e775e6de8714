using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.DataModel;

using Melmedex.ReportUtility.Interop;

namespace Melmedex.ACT.WorkBench.Reporting
{
    /// <summary>
    /// Represents an ACT IReportItem, which, in an interactive setting, takes the form of an ACT <see cref="ProjectReportComponent"/>. Encapsulates ReportUtility::ReportTable [v18.2].
    /// </summary>
    /// <seealso cref="P:Melmedex.ReportUtility.Interop.ReportTable">ReportUtility::ReportTable [v18.2]</seealso>
    /// <seealso cref="T:Melmedex.Core.Components.ProjectReportComponent"/>
    public class ProjectReportTable : Melmedex.ACT.Interfaces.Reporting.IReportItem
    {
        /// <summary>
        /// <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.Name"/>.
        /// </summary>
        public string Name { get { return _table.GetName(); } set { _table.SetName(value); } }

        /// <summary>
        /// <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.InternalObject"/>.
        /// </summary>
        public Object InternalObject { get { return _table; } }

        /// <summary>
        /// Encapsulated object.
        /// </summary>
        private ReportTable _table;

        /// <summary>
        /// Mirror of the wrapped table's cells, indexed [row][column], so GetValue can hand back
        /// the same wrapper objects callers supplied. Every method that changes the wrapped table
        /// also updates this list so both stay the same shape.
        /// </summary>
        private List<List<ProjectReportTableValue>> _values;

        /// <summary>
        /// The blank values RemoveValue put in the mirror in place of removed ones.
        /// </summary>
        private readonly HashSet<ProjectReportTableValue> _removedValues = new HashSet<ProjectReportTableValue>();

        /// <summary>
        /// Creates a 0 x 0 <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.Name"/> report table.
        /// </summary>
        /// <param name="name"><see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.Name"/>.</param>
        public ProjectReportTable(String name) :
            this(name, 0, 0)
        { }

        /// <summary>
        /// Creates a <paramref name="numRows"/> x <paramref name="numColumns"/> <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.Name"/>
        /// report table.
        /// </summary>
        /// <param name="name"><see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.Name"/>.</param>
        /// <param name="numRows">Number of rows.</param>
        /// <param name="numColumns">Number of columns.</param>
        public ProjectReportTable(string name, int numRows, int numColumns)
        {
            // The wrapped table is created before any AddColumn call below, because AddColumn
            // writes to it and reads RowCount from it.
            _table = new ReportTable(name);
            _values = new List<List<ProjectReportTableValue>>();
            // Add one empty inner list per row first, since AddColumn inserts into _values[i] for
            // each row and needs those lists to exist.
            for (int i = 0; i < numRows; i++)
            {
                _values.Add(new List<ProjectReportTableValue>());
            }
            // One blank value per row, so each column added below gets a value count equal to
            // numRows. For example, a 3 x 2 table gets two columns, each built from its own copy
            // of these three blank values.
            List<ProjectReportTableValue> rows = new List<ProjectReportTableValue>();
            for (int i = 0; i < numRows; i++)
            {
                rows.Add(new ProjectReportTableValue(""));
            }
            // Each column is inserted at index i, so the columns end up in order 0..numColumns-1.
            for (int i = 0; i < numColumns; i++)
            {
                this.AddColumn("", i, rows.Select(row => new ProjectReportTableValue(row.Content)).ToList());
            }
        }

        /// <summary>
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTable.NumberOfRows"/>
        /// </summary>
        public int RowCount { get { return _table.GetRowCount(); } }

        /// <summary>
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTable.NumberOfColumns"/>
        /// </summary>
        public int ColumnCount { get { return _table.GetColumnCount(); } }

        /// <summary>
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTable.GetColumnName(System.Int32)"/>
        /// </summary>
        public string GetColumnName(int index)
        {
            return _table.GetColumnName(index);
        }

        /// <summary>
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTable.SetColumnName(System.Int32,System.String)"/>
        /// </summary>
        public void SetColumnName(int index, string columnName)
        {
            _table.SetColumnName(index, columnName);
        }

        /// <summary>
        /// Adds a column to the end of the table with the indicated name using default values.
        /// </summary>
        /// <param name="columnName">The column name.</param>
        public void AddColumn(string columnName)
        {
            AddColumn(columnName, this.ColumnCount);
        }

        /// <summary>
        /// Adds a column to a table at the indicated index with the indicated name using default values.
        /// </summary>
        /// <param name="columnName">The column name.</param>
        /// <param name="index">The index to insert the column into.</param>
        public void AddColumn(string columnName, int index)
        {
            AddColumn(columnName, index, new List<ProjectReportTableValue>());
        }

        /// <summary>
        ///Adds a column to a table at the specified index, populating it with specified values.
        /// </summary>
        /// <param name="columnName">The column name.</param>
        /// <param name="index">The index to insert the column into.</param>
        /// <param name="columnValues">The list of values for the column.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// Number of values in <paramref name="columnValues"/> (<see cref="P:System.Collections.Generic.IEnumerable`1.Count"/>) does not equal <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.RowCount"/>
        /// OR <paramref name="index"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="index"/> &gt; <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.ColumnCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// </exception>
        public void AddColumn(string columnName, int index, IEnumerable<ProjectReportTableValue> columnValues)
        {
            // Convert to the engine's value type. Any item whose InternalObject is not a
            // ReportTableValue becomes null here.
            List<ReportTableValue> columnValuesInternal = new List<ReportTableValue>(columnValues.Select(columValue => columValue.InternalObject as ReportTableValue));

            // The engine table is changed first, so if it rejects the index or the value count,
            // _values is left as it was.
            _table.AddColumn(index, columnName, columnValuesInternal);
            // RowCount is read from the engine table after the insert. ElementAt enumerates
            // columnValues again for every row, so the sequence must give the same items each time
            // it is enumerated. With a lazy sequence this costs rows x rows steps.
            for (int i = 0; i < this.RowCount; i++)
            {
                _values[i].Insert(index, columnValues.ElementAt(i));
            }
        }

        /// <summary>
        /// Removes the column at the specified index
        /// </summary>
        /// <param name="index">The index of the column to remove</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="index"/> &gt; <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.ColumnCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// </exception>
        public void RemoveColumn(int index)
        {
            // The engine removes the column first. In the mirror, rows that are too short to hold
            // that index are skipped instead of throwing.
            _table.RemoveColumn(index);
            foreach (List<ProjectReportTableValue> row in _values)
            {
                if (index < row.Count)
                {
                    row.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Add a row of values to the end of a table
        /// </summary>
        /// <param name="rowValues">The list of values for the row</param>
        public void AddRow(IEnumerable<ProjectReportTableValue> rowValues)
        {
            // Passing RowCount as the index appends the row after the last one.
            AddRow(rowValues, this.RowCount);
        }

        /// <summary>
        /// Add a row of values to a table at the specified index
        /// </summary>
        /// <param name="rowValues">The list of values for the row</param>
        /// <param name="index">The index to insert the row into.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// Number of values in <paramref name="rowValues"/> (<see cref="P:System.Collections.Generic.IEnumerable`1.Count"/>) does not equal <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.ColumnCount"/>
        /// OR <paramref name="index"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="index"/> &gt; <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.RowCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// </exception>
        public void AddRow(IEnumerable<ProjectReportTableValue> rowValues, int index)
        {
            List<ReportTableValue> rowValuesInternal = new List<ReportTableValue>(rowValues.Select(rowValue => rowValue.InternalObject as ReportTableValue));

            // As with columns, the engine is updated first, so an invalid row leaves the mirror
            // unchanged.
            _table.AddRow(index, rowValuesInternal);
            // The row is stored as a copy, so later changes to the caller's collection do not
            // shift the mirror.
            _values.Insert(index, new List<ProjectReportTableValue>(rowValues));
        }

        /// <summary>
        /// Removes the row at the specified index
        /// </summary>
        /// <param name="index">The index of the row to remove</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="index"/> &gt;= <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.RowCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// </exception>
        public void RemoveRow(int index)
        {
            // Only drop the mirror row when one exists at that index, so the two stay aligned
            // after the engine removal.
            _table.RemoveRow(index);
            if (index < _values.Count)
            {
                _values.RemoveAt(index);
            }
        }

        /// <summary>
        /// Gets the value at the specified row and column index
        /// </summary>
        /// <param name="rowIndex">The row index</param>
        /// <param name="columnIndex">The column index</param>
        public ProjectReportTableValue GetValue(int rowIndex, int columnIndex)
        {
            // Reads from the mirror, not the engine. Out-of-range indexes throw
            // ArgumentOutOfRangeException from List.
            return _values[rowIndex][columnIndex];
        }

        /// <summary>
        /// Sets the value at the specified column index and row index
        /// </summary>
        /// <param name="rowIndex">The row index</param>
        /// <param name="columnIndex">The column index</param>
        /// <param name="value">The new value</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="columnIndex"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="columnIndex"/> &gt;= <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.ColumnCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="rowIndex"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="rowIndex"/> &gt;= <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.RowCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// </exception>
        public void SetValue(int rowIndex, int columnIndex, ProjectReportTableValue value)
        {
            // The engine cell gets the new value's own engine object, so the wrapper and the
            // engine share it.
            _table.SetValue(rowIndex, columnIndex, value.InternalObject as ReportTableValue);
            // Insert and then remove the entry that was pushed one slot right: this replaces the
            // entry in place. For example, row [a,b,c] with column 1 set to x becomes [a,x,b,c]
            // and then [a,x,c].
            _values[rowIndex].Insert(columnIndex, value);
            _values[rowIndex].RemoveAt(columnIndex + 1);
        }

        /// <summary>
        /// Sets the value at the specified column index and row index
        /// </summary>
        /// <param name="rowIndex">The row index</param>
        /// <param name="columnIndex">The column index</param>
        /// <param name="content">The new value</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="columnIndex"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="columnIndex"/> &gt;= <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.ColumnCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="rowIndex"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="rowIndex"/> &gt;= <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.RowCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// </exception>
        public void SetValue(int rowIndex, int columnIndex, string content)
        {
            // Edits the existing value object rather than creating a new one, so its icon and
            // alternate text are kept. Content has an internal setter, so outside code changes
            // text only through this method.
            ProjectReportTableValue value = this.GetValue(rowIndex, columnIndex);
            value.Content = content;
            _removedValues.Remove(value);
            // The engine cell is set again with the same, now edited, engine object.
            _table.SetValue(rowIndex, columnIndex, value.InternalObject as ReportTableValue);
            // Same replace-in-place step as above. Here the replaced entry is the same object
            // being put back.
            _values[rowIndex].Insert(columnIndex, value);
            _values[rowIndex].RemoveAt(columnIndex + 1);
        }

        /// <summary>
        /// Removes the value at the specified row
        /// </summary>
        /// <param name="rowIndex">The row index</param>
        /// <param name="columnIndex">The column index</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="columnIndex"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="columnIndex"/> &gt;= <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.ColumnCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="rowIndex"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="rowIndex"/> &gt;= <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.RowCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// </exception>
        public void RemoveValue(int rowIndex, int columnIndex)
        {
            // A blank entry takes the removed one's place in the mirror row, so later entries keep
            // their columns.
            ProjectReportTableValue blank = new ProjectReportTableValue("", "", "");
            _values[rowIndex][columnIndex] = blank;
            _removedValues.Add(blank);
            // When the last value in a row is removed, the whole row is removed from both the
            // engine and the mirror.
            if (_values[rowIndex].All(_removedValues.Contains))
            {
                this.RemoveRow(rowIndex);
            }
            else
            {
                // Otherwise the engine keeps the cell but blanks it, with empty content, icon
                // source and alternate text, as the mirror's blank entry.
                _table.SetValue(rowIndex, columnIndex, blank.InternalObject as ReportTableValue);
            }
        }

        /// <summary>
        /// Sets the background color of a row
        /// </summary>
        /// <param name="index">The index of the row</param>
        /// <param name="color">The color to set, it is expected to be a hexadecimal value in string format including the '#' e.g. "#AARRGGBB"</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="index"/> &gt; <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.RowCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// </exception>
        public void SetRowBackgroundColor(int index, string color)
        {
            // The colour string is passed on unchanged. The engine is left to decide whether it is
            // valid.
            _table.SetRowBackgroundColor(index, color);
        }

        /// <summary>
        /// Gets the background color of a row
        /// </summary>
        public string GetRowBackgroundColor(int index)
        {
            return _table.GetRowBackgroundColor(index);
        }

        /// <summary>
        /// Sets the foreground color of a row
        /// </summary>
        /// <param name="index">The index of the row</param>
        /// <param name="color">The color to set, it is expected to be a hexadecimal value in string format including the '#' e.g. "#AARRGGBB"</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index"/> &lt; 0 (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// OR <paramref name="index"/> &gt; <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTable.RowCount"/> (<see cref="F:System.ArgumentOutOfRangeException.indexStr"/>)
        /// </exception>
        public void SetRowForegroundColor(int index, string color)
        {
            _table.SetRowForegroundColor(index, color);
        }

        /// <summary>
        /// Gets the foreground color of a row
        /// </summary>
        public string GetRowForegroundColor(int index)
        {
            return _table.GetRowForegroundColor(index);
        }

        /// <summary>
        /// Sets whether the table has column headers
        /// </summary>
        public bool ShowHeaders { get { return _table.GetShowHeaders(); } set { _table.SetShowHeaders(value); } }

        /// <summary>
        /// Sets whether the table is collapsible
        /// </summary>
        public bool IsCollapsible { get { return _table.GetIsCollapsible(); } set { _table.setIsCollapsible(value); } }
    }

    /// <summary>
    /// Represents a value within an ACT <see cref="ProjectReportTable"/>. Encapsulates ReportUtility::ReportTableValue [v18.2].
    /// </summary>
    /// <seealso cref="P:Melmedex.ReportUtility.Interop.ReportTableValue">ReportUtility::ReportTableValue [v18.2]</seealso>
    public class ProjectReportTableValue : Melmedex.ACT.Interfaces.Reporting.IReportItem
    {
        /// <summary>
        /// Name. No standard implementation.
        /// </summary>
        public string Name { get { return string.Empty; } }

        /// <summary>
        /// The encapsulated ReportUtility::ReportTableValue.
        /// </summary>
        private ReportTableValue _value;

        /// <summary>
        /// <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportTableValue.InternalObject"/>.
        /// </summary>
        public Object InternalObject { get { return _value; } }

        /// <summary>
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTableValue.GetContent"/>.
        /// </summary>
        public string Content { get { return _value.GetContent(); } internal set { _value.SetContent(value); } }

        /// <summary>
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTableValue.GetIconSourceLocation"/>.
        /// </summary>
        public string IconSourceLocation { get { return _value.GetIconSourceLocation(); } set { _value.SetIconSourceLocation(value); } }

        /// <summary>
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTableValue.GetIconAlternateText"/>.
        /// </summary>
        public string IconAlternateText { get { return _value.GetIconAlternateText(); } set { _value.SetIconAlternateText(value); } }

        /// <summary>
        /// Create a report table value with a text content.
        /// </summary>
        /// <param name="content">
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTableValue.#ctor(System.String)"/>.
        /// </param>
        public ProjectReportTableValue(String content) :
            this(content, null, null)
        { }

        /// <summary>
        /// Create a report table value with both a textual portion and an icon portion.
        /// </summary>
        /// <param name="content">
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTableValue.#ctor(System.String,System.String,System.String)"/>.
        /// </param>
        /// <param name="iconSourceLocation">
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTableValue.#ctor(System.String,System.String,System.String)"/>.
        /// </param>
        /// <param name="iconAlternateText">
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportTableValue.#ctor(System.String,System.String,System.String)"/>.
        /// </param>
        public ProjectReportTableValue(String content, String iconSourceLocation, String iconAlternateText)
        {
            // The single-argument constructor sends nulls for the icon fields through this line
            // unchanged.
            _value = new ReportTableValue(content, iconSourceLocation, iconAlternateText);
        }
    }

    /// <summary>
    /// Represents an ACT text within IReportItem, which, in an interactive setting, takes the form of an ACT <see cref="ProjectReportComponent"/>. Encapsulates ReportUtility::ReportText [v18.2].
    /// </summary>
    /// <seealso cref="P:Melmedex.ReportUtility.Interop.ReportTable">ReportUtility::ReportText [v18.2]</seealso>
    /// <seealso cref="T:Melmedex.Core.Components.ProjectReportComponent"/>
    public class ProjectReportText : Melmedex.ACT.Interfaces.Reporting.IReportItem
    {
        /// <summary>
        /// <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportText.Name"/>.
        /// </summary>
        public string Name { get { return _text.GetName(); } set { _text.SetName(value); } }

        /// <summary>
        /// <see cref="P:Melmedex.ACT.WorkBench.Reporting.ProjectReportText.InternalObject"/>.
        /// </summary>
        public Object InternalObject { get { return _text; } }
        
        /// <summary>
        /// Encapsulated object.
        /// </summary>
        private ReportText _text;

        // .:Content:.
        /// <summary>
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportText.GetText"/>.
        /// </summary>
        public string Text { get { return _text.GetText(); } set { _text.SetText(value); } }

        /// <summary>
        /// Delegate to <see cref="M:Melmedex.ReportUtility.Interop.ReportText.#ctor(System.String,System.String)"/>.
        /// </summary>
        /// <param name="name">
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportText.#ctor(System.String,System.String)"/>.
        /// </param>
        public ProjectReportText(String name)
        {
            // With no text given, the text block starts empty. The Text property can set it later.
            _text = new ReportText(name, "");
        }

        /// <summary>
        /// Delegate to <see cref="M:Melmedex.ReportUtility.Interop.ReportText.#ctor(System.String,System.String)"/>.
        /// </summary>
        /// <param name="name">
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportText.#ctor(System.String,System.String)"/>.
        /// </param>
        /// <param name="text">
        /// <see cref="M:Melmedex.ReportUtility.Interop.ReportText.#ctor(System.String,System.String)"/>.
        /// </param>
        public ProjectReportText(String name, string text)
        {
            _text = new ReportText(name, text);
        }
    }
}
