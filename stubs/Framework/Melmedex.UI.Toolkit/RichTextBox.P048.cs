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

namespace Melmedex.UI.Toolkit
{
    public partial class RichTextBox
    {
        public event MouseEventDelegate MouseDown;
        public event MouseEventDelegate MouseUp;
        public event EventDelegate FontChanged;

        /// <summary>The length of the text.</summary>
        public int TextLength { get { return Text == null ? 0 : Text.Length; } }

        /// <summary>Redraws what changed; the stand-in draws nothing.</summary>
        public void Update() { }

        /// <summary>Marks the box to be redrawn; the stand-in draws nothing.</summary>
        public void Invalidate() { }

        /// <summary>Runs the delegate for the box's thread: the stand-in has no window thread, so it runs on the caller's, at once.</summary>
        public object BeginInvoke(System.Delegate method, object[] arguments)
        {
            return method.DynamicInvoke(arguments);
        }

        /// <summary>Called when the vertical scroll bar was scrolled to a value.</summary>
        protected virtual void OnVerticalScrollBarScroll(RichTextBoxScrollBarScrollEventArgs args)
        {
            VerticalScrollBarValue = args.NewValue;
        }
    }

    /// <summary>The arguments of a scroll: the scroll bar's new and old values.</summary>
    public partial class RichTextBoxScrollBarScrollEventArgs : EventArgs
    {
        public RichTextBoxScrollBarScrollEventArgs(int newValue, int oldValue)
        {
            NewValue = newValue;
            OldValue = oldValue;
        }

        public int NewValue { get; private set; }
        public int OldValue { get; private set; }
    }

    public partial class KeyEventArgs
    {
        /// <summary>Whether the modifier key was held with the key.</summary>
        public bool Control { get { return (KeyCode & Keys.Control) != 0; } }
        public bool Alt { get { return (KeyCode & Keys.Alt) != 0; } }
        public bool Shift { get { return (KeyCode & Keys.Shift) != 0; } }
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
        SystemMenu = 1,
        Resizing = 2,
        Close = 4
    }

    public partial class Dialog
    {
        public DialogStyle Style { get; set; }

        public bool HelpButton { get; set; }

        /// <summary>Hides the dialog: it is no longer shown, its answer stays.</summary>
        public void Hide() { Visible = false; }
    }
}
