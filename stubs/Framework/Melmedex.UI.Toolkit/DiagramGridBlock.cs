// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A diagram block made of a grid of cells.</summary>
    public partial class DiagramGridBlock : DiagramBlock
    {
        public DiagramGridBlock() { Cells = new DiagramGridBlockCellCollection(this); }

        public List<int> Rows { get; } = new List<int>();
        public List<int> Columns { get; } = new List<int>();
        public DiagramGridBlockCellCollection Cells { get; private set; }
        public DiagramGridBlockCell[] SelectedCells { get; private set; } = new DiagramGridBlockCell[0];

        public event System.EventHandler<DiagramGridBlockCellSelectionChangedEventArgs> CellSelectionChanged;

        public void AddRow() { Rows.Add(Rows.Count); }

        public void AddColumn() { Columns.Add(Columns.Count); }

        /// <summary>Selects the cells (a user's click) and tells the handlers.</summary>
        public void SelectCells(params DiagramGridBlockCell[] cells)
        {
            SelectedCells = cells;
            CellSelectionChanged?.Invoke(this, new DiagramGridBlockCellSelectionChangedEventArgs(cells));
        }
    }

    public partial class DiagramGridBlockCellCollection : IEnumerable<DiagramGridBlockCell>
    {
        private readonly DiagramGridBlock block;
        private readonly List<DiagramGridBlockCell> cells = new List<DiagramGridBlockCell>();

        public DiagramGridBlockCellCollection(DiagramGridBlock block) { this.block = block; }

        public void AddCell(DiagramGridBlockCell cell, int row, int column)
        {
            cell.Block = block;
            cell.Row = row;
            cell.Column = column;
            cells.Add(cell);
        }

        public IEnumerator<DiagramGridBlockCell> GetEnumerator() { return cells.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A cell of a grid block.</summary>
    public partial class DiagramGridBlockCell
    {
        public DiagramGridBlock Block { get; internal set; }
        public int Row { get; internal set; }
        public int Column { get; internal set; }
        public Diagram ParentDiagram { get { return Block == null ? null : Block.ParentDiagram; } }
    }
}
