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
        public TextBox() { }

        public TextBox(string text) : base(text) { }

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
        private bool isChecked;

        public event EventDelegate CheckStateChanged;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckStateChanged?.Invoke(this, new EventArgs());
            }
        }

        public CheckState CheckState
        {
            get { return IsChecked ? CheckState.Checked : CheckState.Unchecked; }
            set { IsChecked = value == CheckState.Checked; }
        }

        /// <summary>A user ticks (true) or clears (false) the box.</summary>
        public override void Enter(string value) { IsChecked = bool.Parse(value); }
    }

    /// <summary>One of a group of choices: checking it clears the others of its container.</summary>
    public partial class RadioButton : Control
    {
        private bool isChecked;

        public RadioButton() { }

        public RadioButton(string text) : base(text) { }

        public event EventDelegate Toggled;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value && Parent != null)
                    foreach (RadioButton other in Parent.Children.OfType<RadioButton>().Where(r => r != this)) other.IsChecked = false;
                Toggled?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>Clicking a radio button checks it.</summary>
        public override void PerformClick()
        {
            if (!Enabled) return;
            IsChecked = true;
            base.PerformClick();
        }
    }

    public partial class ComboBox
    {
        public event TextBoxTextFinalizedEventDelegate EditTextFinalized;

        public override bool AcceptsInput { get { return Enabled && Visible; } }

        public string SelectedText { get { return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : Text; } }

        public void InsertItem(int index, string item) { Items.Insert(index, item); }

        public void DeleteItemAt(int index) { Items.RemoveAt(index); }

        public void Clear()
        {
            Items.Clear();
            base.Text = "";
        }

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

    /// <summary>A bar that shows how far a task has come.</summary>
    public partial class ProgressBar : Control
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Value { get; set; }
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

    public enum Alignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        Center,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        Left = MiddleLeft,
        Right = MiddleRight,
        Top = TopCenter,
        LEFT = MiddleLeft,
        BOTTOM_LEFT = BottomLeft,
        LEFT_BOTTOM = BottomLeft,
        RIGHT_CENTER = MiddleRight,
        CENTER_CENTER = Center,
        RIGHT = MiddleRight,
        CENTER = Center,
        BOTTOM = BottomCenter,
        CenterLeft = MiddleLeft,
        CenterRight = MiddleRight,
        VCenter = Center,
        EastCenter = MiddleRight,
        West = MiddleLeft,
        North = TopCenter,
        NorthWest = TopLeft
    }

    public enum CheckState
    {
        Unchecked,
        Checked,
        Indeterminate
    }

    /// <summary>The mouse pointer's look; the stand-in only remembers it.</summary>
    public partial class Cursor
    {
        public static Cursor Current { get; set; }
    }

    public static partial class Cursors
    {
        public static readonly Cursor Default = new Cursor();
        public static readonly Cursor Wait = new Cursor();
    }
}
