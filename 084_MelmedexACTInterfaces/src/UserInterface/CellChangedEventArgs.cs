using System;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Arguments of a tree grid cell written: the row's id, the column and the new value.
    /// </summary>
    public class CellChangedEventArgs : EventArgs
    {
        public CellChangedEventArgs(int itemId, int columnIndex, object value)
        {
            ItemId = itemId;
            ColumnIndex = columnIndex;
            Value = value;
        }

        public int ItemId { get; }

        public int ColumnIndex { get; }

        public object Value { get; }
    }
}
