// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.ReportUtility.Interop
{
    public partial class ReportTable
    {
        private readonly Dictionary<int, string> _background = new Dictionary<int, string>();
        private readonly Dictionary<int, string> _foreground = new Dictionary<int, string>();
        private bool _showHeaders = true;
        private bool _isCollapsible;

        /// <summary>A column's name is its header, in row 0.</summary>
        public string GetColumnName(int index) { return _rows[0][index].GetContent(); }

        public void SetColumnName(int index, string name) { _rows[0][index].SetContent(name); }

        public void SetValue(int row, int column, ReportTableValue value) { _rows[row][column] = value; }

        public void SetRowBackgroundColor(int index, string color) { _background[index] = color; }
        public string GetRowBackgroundColor(int index) { string c; return _background.TryGetValue(index, out c) ? c : null; }
        public void SetRowForegroundColor(int index, string color) { _foreground[index] = color; }
        public string GetRowForegroundColor(int index) { string c; return _foreground.TryGetValue(index, out c) ? c : null; }
        public bool GetShowHeaders() { return _showHeaders; }
        public void SetShowHeaders(bool value) { _showHeaders = value; }
        public bool GetIsCollapsible() { return _isCollapsible; }
        public void setIsCollapsible(bool value) { _isCollapsible = value; }
    }
}
