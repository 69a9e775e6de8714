// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    /// <summary>The text box's text, caret and vertical scroll bar, kept in memory (nothing is drawn).</summary>
    public partial class RichTextBox
    {
        public event KeyEventDelegate KeyDown;
        public event MouseEventDelegate MouseDown;
        public event MouseEventDelegate MouseUp;
        public event EventDelegate FontChanged;
        public event EventHandler<EventArgs> GotFocus;

        public int TextLength { get { return Text == null ? 0 : Text.Length; } }
        public int SelectionStart { get; set; }
        public int SelectionLength { get; set; }

        /// <summary>One scroll step a line of text.</summary>
        public int VerticalScrollBarMaximumValue
        {
            get { return Text == null ? 0 : Math.Max(0, Text.Split('\n').Length - 1); }
        }

        private int verticalScrollBarValue;

        public int VerticalScrollBarValue
        {
            get { return verticalScrollBarValue; }
            set
            {
                int old = verticalScrollBarValue;
                verticalScrollBarValue = Math.Max(0, Math.Min(value, VerticalScrollBarMaximumValue));
                if (old != verticalScrollBarValue) OnVerticalScrollBarValueChanged(new ScrollBarValueChangedEventArgs());
            }
        }

        /// <summary>How many times the box was asked to draw itself again.</summary>
        public int InvalidateCount { get; private set; }

        public void Update() { }

        public void Invalidate() { InvalidateCount++; }

        /// <summary>The stand-in has no GUI thread: the delegate runs on the caller's.</summary>
        public object BeginInvoke(Delegate method, object[] arguments) { return method.DynamicInvoke(arguments); }

        /// <summary>Focus comes to the box.</summary>
        public void Focus() { OnGotFocus(new EventArgs()); }

        public void PressKey(KeyEventArgs args) { KeyDown?.Invoke(this, args); }

        protected virtual void OnGotFocus(EventArgs args) { GotFocus?.Invoke(this, args); }

        protected virtual void OnVerticalScrollBarValueChanged(ScrollBarValueChangedEventArgs args) { }

        protected virtual void OnVerticalScrollBarScroll(RichTextBoxScrollBarScrollEventArgs args) { }
    }

    /// <summary>The scroll bar was moved to a value (of a maximum).</summary>
    public partial class RichTextBoxScrollBarScrollEventArgs : EventArgs
    {
        public RichTextBoxScrollBarScrollEventArgs(int value, int maximum)
        {
            Value = value;
            Maximum = maximum;
        }

        public int Value { get; private set; }
        public int Maximum { get; private set; }
    }

    public partial class KeyEventArgs
    {
        public bool Alt { get; set; }
        public bool Shift { get; set; }
        public bool Control { get; set; }
    }
}
