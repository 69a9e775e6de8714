// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class DiagramGridBlockCellSelectionChangedEventArgs : EventArgs
    {
        public DiagramGridBlockCellSelectionChangedEventArgs(DiagramGridBlockCell[] cells) { CurrentlySelectedCells = cells; }

        public DiagramGridBlockCell[] CurrentlySelectedCells { get; private set; }
    }
}
