// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    public partial class Label
    {
        /// <summary>The icon shown beside the text.</summary>
        public Drawing.SystemIcon Icon { get; set; }

        public Label(Image image) : base(image) { Image = image; }
    }

    public partial class Button
    {
        public Button(Image image) : base(image) { Image = image; }

        public Button(string text, Image image) : base(text) { Image = image; }
    }

    public partial class TextBox
    {
        public event TextBoxTextFinalizedEventDelegate TextFinalized;
        public event EventDelegate GotFocus;

        public override bool AcceptsInput { get { return !IsReadOnly && Enabled && Visible; } }

        /// <summary>Typing ends with the text finalized, as when the user leaves the box.</summary>
        public override void Enter(string value)
        {
            GotFocus?.Invoke(this, new EventArgs());
            Text = value;
            TextFinalized?.Invoke(this, new TextBoxTextFinalizedEventArgs(value));
        }

        public void Clear() { Text = ""; }
    }

    public partial class RichTextBox
    {
        public override bool AcceptsInput { get { return !IsReadOnly && Enabled && Visible; } }
    }

    public partial class CheckBox
    {
        /// <summary>A user ticks a check box named by its own text or by the label beside it.</summary>
        public override bool AcceptsInput { get { return Enabled && Visible; } }

        /// <summary>A user ticks (true) or clears (false) the box.</summary>
        public override void Enter(string value) { CheckState = bool.Parse(value) ? CheckState.Checked : CheckState.Unchecked; }
    }

    public partial class RadioButton
    {
        /// <summary>Clicking a radio button checks it and clears the others of its container.</summary>
        public override void PerformClick()
        {
            if (!Enabled) return;
            if (Parent != null)
                foreach (RadioButton other in Parent.Children.OfType<RadioButton>().Where(r => r != this)) other.IsChecked = false;
            IsChecked = true;
            base.PerformClick();
        }
    }

    public partial class ComboBox
    {
        public event TextBoxTextFinalizedEventDelegate EditTextFinalized;

        public override bool AcceptsInput { get { return Enabled && Visible; } }

        /// <summary>A user picks the item of that text, or types it where the box takes typed text.</summary>
        public override void Enter(string value)
        {
            int index = Items.IndexOf(value);
            if (index >= 0)
            {
                SelectedIndex = index;
                return;
            }
            if (!IsTextEditable) throw new InvalidOperationException("The list has no item '" + value + "'.");
            Text = value;
            EditTextFinalized?.Invoke(this, new TextBoxTextFinalizedEventArgs(value));
        }
    }

    public partial class ComboBoxSelectionChangedEventArgs
    {
        public int Index { get { return SelectedIndex; } }
    }

    public partial class TextBoxTextFinalizedEventArgs : EventArgs
    {
        public TextBoxTextFinalizedEventArgs(string text) { Text = text; }

        public string Text { get; private set; }
    }

    /// <summary>Raises Tick every Interval milliseconds while it runs (on a thread of the pool).</summary>
    public partial class Timer : IDisposable
    {
        private System.Threading.Timer timer;

        public int Interval { get; set; } = 100;

        public event EventDelegate Tick;

        public void Start()
        {
            Stop();
            timer = new System.Threading.Timer(state => Tick?.Invoke(this, new EventArgs()), null, Interval, Interval);
        }

        public void Stop()
        {
            if (timer != null) timer.Dispose();
            timer = null;
        }

        public void Dispose() { Stop(); }
    }
}
