// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class DiagramBlockSelectionChangedEventArgs : EventArgs
    {
        public DiagramBlockSelectionChangedEventArgs(DiagramBlock[] blocks) { CurrentlySelectedBlocks = blocks; }

        public DiagramBlock[] CurrentlySelectedBlocks { get; private set; }
    }
}
