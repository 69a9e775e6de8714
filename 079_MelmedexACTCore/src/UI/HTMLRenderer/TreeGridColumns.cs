/*
 * Holds one tree-grid row's cell values and raises CellChanged, carrying that row's ID and the
 * column index, whenever a cell is assigned.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    internal class TreeGridColumns : ITreeGridColumns
    {
        private object _value;
        private List<object> _cells;
        private TreeGridRow _itemRow;

        public TreeGridColumns(int capacity, TreeGridRow itemRow)
        {
            // Pre-fills the list with nulls, so capacity 3 gives Count 3 and indexes 0 to 2 are
            // usable at once.
            _cells = new List<object>(new object[capacity]);
            this._itemRow = itemRow;
        }
        public object this[int index]
        {
            get { return _cells[index]; }
            // Only assignment notifies, after storing, so handlers see the new value, even when it
            // equals the old one.
            set
            {
                // Set the value
                _cells[index] = value;
                // and notify
                if (CellChanged != null)
                    CellChanged(this, new CellChangedEventArgs(_itemRow.ID, index, value));
            }
        }

        public int Count => _cells.Count;

        public event EventHandler<CellChangedEventArgs> CellChanged;

        public IEnumerator<object> GetEnumerator()
        {
            return _cells.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _cells.GetEnumerator();
        }

        public int IndexOf(object item)
        {
            return _cells.IndexOf(item);
        }

        public void Clear()
        {
            // Raises no CellChanged, and leaves Count at zero, so any later indexer access is out
            // of range.
            _cells.Clear();
        }

        public bool Contains(object item)
        {
            return _cells.Contains(item);
        }
    }
}
