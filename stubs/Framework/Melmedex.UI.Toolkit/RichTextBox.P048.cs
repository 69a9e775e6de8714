// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class RichTextBox
    {
        /// <summary>The vertical scroll bar's position; the stand-in keeps it at its maximum unless set.</summary>
        public int VerticalScrollBarValue { get; set; }

        public int VerticalScrollBarMaximumValue { get; set; }

        public int SelectionStart { get; set; }

        public int SelectionLength { get; set; }

        /// <summary>Called when the box gets the keyboard focus.</summary>
        protected virtual void OnGotFocus(EventArgs args) { }

        /// <summary>Called when the vertical scroll bar moved.</summary>
        protected virtual void OnVerticalScrollBarValueChanged(ScrollBarValueChangedEventArgs args) { }
    }

    /// <summary>The arguments of a scroll bar's move.</summary>
    public partial class ScrollBarValueChangedEventArgs : EventArgs
    {
        public ScrollBarValueChangedEventArgs(int value) { Value = value; }

        public int Value { get; private set; }
    }
}
