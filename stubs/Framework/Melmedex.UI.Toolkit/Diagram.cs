// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A diagram of blocks placed in rows and columns; the stand-in draws nothing.</summary>
    public partial class Diagram : Control
    {
        public Diagram() { Blocks = new DiagramBlockCollection(this); }

        public bool MultiSelect { get; set; }
        public bool ShowWhatsThisTriangles { get; set; }
        public DiagramBlockCollection Blocks { get; private set; }

        public event System.EventHandler<DiagramBlockSelectionChangedEventArgs> BlockSelectionChanged;

        public void Clear() { Blocks.Clear(); }

        public void Refresh() { }

        /// <summary>Selects the blocks (a user's click) and tells the handlers.</summary>
        public void SelectBlocks(params DiagramBlock[] blocks)
        {
            BlockSelectionChanged?.Invoke(this, new DiagramBlockSelectionChangedEventArgs(blocks));
        }
    }

    /// <summary>The blocks of a diagram by row and column.</summary>
    public partial class DiagramBlockCollection : IEnumerable<DiagramBlock>
    {
        private readonly Diagram diagram;
        private readonly Dictionary<long, DiagramBlock> blocks = new Dictionary<long, DiagramBlock>();

        public DiagramBlockCollection(Diagram diagram) { this.diagram = diagram; }

        public DiagramBlock this[int row, int column]
        {
            get { DiagramBlock block; blocks.TryGetValue(((long)row << 32) + column, out block); return block; }
        }

        public void AddBlock(DiagramBlock block, int row, int column)
        {
            block.ParentDiagram = diagram;
            blocks[((long)row << 32) + column] = block;
            CheckDiagramHeight();
        }

        public void Clear() { blocks.Clear(); }

        /// <summary>Works the diagram's height out again from its blocks; the stand-in has no size to keep.</summary>
        private void CheckDiagramHeight() { }

        public IEnumerator<DiagramBlock> GetEnumerator() { return blocks.Values.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
