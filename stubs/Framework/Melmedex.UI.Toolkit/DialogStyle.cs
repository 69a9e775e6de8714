// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>The arguments of a scroll bar's move.</summary>
    public partial class ScrollBarValueChangedEventArgs
    {
        public ScrollBarValueChangedEventArgs() { }

        public ScrollBarValueChangedEventArgs(int value) { Value = value; }

        public int Value { get; private set; }
    }

    /// <summary>The space around a control's content.</summary>
    public partial class Padding
    {
        /// <summary>The same space on all sides.</summary>
        public int All { get; set; }
    }

    public partial class TableLayoutPanelObsolete
    {
        public Padding Margins { get; set; }
    }

    /// <summary>The frame a dialog has.</summary>
    [System.Flags]
    public enum DialogStyle
    {
        None = 0,
        Default = None,
        SystemMenu = 1,
        Resizing = 2,
        Close = 4,
        FixedSingle = 8,
        CenterOnParent = 16,
        CalculateSizeToContent = 32,
        Resizable = Resizing
    }

    public partial class Dialog
    {
        public DialogStyle Style { get; set; }

        public bool HelpButton { get; set; }

        /// <summary>Hides the dialog: it is no longer shown, its answer stays.</summary>
        public void Hide() { Visible = false; }
    }
}
