// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Toolkit
{
    public partial class Control
    {
        public string Name { get; set; }
        public Size MinimumSize { get; set; }
        public Size MaximumSize { get; set; }

        public event KeyPressEventDelegate KeyPress;

        /// <summary>Types one character into the control: unless a key-press handler takes it, it goes at the end of the text.</summary>
        public void TypeCharacter(char character)
        {
            var args = new KeyPressEventArgs(character);
            OnKeyPress(args);
            if (!args.Handled) Text += character;
        }

        protected virtual void OnKeyPress(KeyPressEventArgs e) { KeyPress?.Invoke(this, e); }
    }

    public enum Alignment
    {
        MiddleLeft,
        Left,
        Center,
        Right,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        Far,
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
        NorthWest = TopLeft,
        MiddleCenter = Center,
        Middle = Center,
        MIDDLE_RIGHT = MiddleRight, RightCenter = MiddleRight
    }

    public partial class Label
    {
        public Alignment Alignment { get; set; }
    }

    public partial class TextBox
    {
        public TextBox() { }

        public TextBox(string text) : base(text) { }
    }

    public partial class GroupBox
    {
        public Control Content { get; private set; }

        public void SetControl(Control control)
        {
            if (Content != null) Controls.Remove(Content);
            Content = control;
            Controls.Add(control);
        }
    }

    public partial class Tab
    {
        public Control Content { get; private set; }

        public void SetControl(Control control)
        {
            if (Content != null) Controls.Remove(Content);
            Content = control;
            Controls.Add(control);
        }
    }

    public partial class TabControl
    {
        public event SelectedTabChangedEventDelegate SelectedTabChanged;

        /// <summary>The user picks a tab.</summary>
        public void SelectTab(int index)
        {
            SelectedIndex = index;
            SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(index));
        }
    }

    public partial class CheckBox
    {
        /// <summary>Checked or not; setting it raises CheckStateChanged.</summary>
        public CheckState CheckState
        {
            get { return IsChecked ? CheckState.Checked : CheckState.Unchecked; }
            set
            {
                bool was = IsChecked;
                IsChecked = value == CheckState.Checked;
                if (was != IsChecked) CheckStateChanged?.Invoke(this, new EventArgs());
            }
        }

        public event EventDelegate CheckStateChanged;
    }

    public partial class ComboBox
    {
        /// <summary>The selected item's text.</summary>
        public string SelectedText { get { return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : Text; } }

        public void InsertItem(int index, string item) { Items.Insert(index, item); }

        public void DeleteItemAt(int index) { Items.RemoveAt(index); }

        /// <summary>Empties the list; the selection changes (and says so) only where an item was selected.</summary>
        public void Clear()
        {
            Items.Clear();
            if (SelectedIndex != -1) SelectedIndex = -1;
        }
    }

    public partial class RichTextBox : Control
    {
        public virtual void AppendText(string added) { Text += added; }
    }

    public static partial class MessageBox
    {
        public static DialogResult Show(object owner, string text, string caption, MessageBoxType type, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, text, caption, type, buttons);
        }
    }
}
