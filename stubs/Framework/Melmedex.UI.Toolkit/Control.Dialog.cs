// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    /// <summary>What every control of a dialog holds. The stand-in draws nothing: a control keeps its text, place and
    /// state, and raises its events when its code (or a test) acts on it.</summary>
    public partial class Control
    {
        public Control() { }

        public Control(string text) { Text = text; }

        private string text = "";

        public virtual string Text
        {
            get { return text; }
            set { text = value ?? ""; TextChanged?.Invoke(this, new TextBoxTextChangedEventArgs(text)); }
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public string ToolTipText { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public List<Control> Controls { get; } = new List<Control>();
        public bool HasFocus { get; private set; }

        /// <summary>The stand-in has no GUI thread: calls never need to move to one.</summary>
        public bool InvokeRequired { get { return false; } }

        public event TextBoxTextChangedEventDelegate TextChanged;
        public event KeyEventDelegate KeyDown;
        public event EventDelegate LostFocus;
        public event EventDelegate Click;
        public event MouseEventDelegate MouseDoubleClick;

        public void Focus() { HasFocus = true; }

        /// <summary>Focus leaves the control.</summary>
        public void Leave()
        {
            HasFocus = false;
            OnLostFocus(new EventArgs());
        }

        protected virtual void OnLostFocus(EventArgs e) { LostFocus?.Invoke(this, e); }

        public virtual void PerformClick() { if (Enabled) Click?.Invoke(this, new EventArgs()); }

        public void PerformDoubleClick() { MouseDoubleClick?.Invoke(this, new MouseEventArgs()); }

        public void PressKey(Keys key) { KeyDown?.Invoke(this, new KeyEventArgs(key)); }
    }

    /// <summary>The arguments of a control's event.</summary>
    public partial class EventArgs : System.EventArgs
    {
    }

    public partial class KeyEventArgs : EventArgs
    {
        public KeyEventArgs(Keys key) { KeyCode = key; }

        public Keys KeyCode { get; private set; }
    }

    public partial class MouseEventArgs : EventArgs
    {
    }

    public partial class TextBoxTextChangedEventArgs : EventArgs
    {
        public TextBoxTextChangedEventArgs(string text) { Text = text; }

        public string Text { get; private set; }
    }

    public partial class ComboBoxSelectionChangedEventArgs : EventArgs
    {
        public ComboBoxSelectionChangedEventArgs(int selectedIndex) { SelectedIndex = selectedIndex; }

        public int SelectedIndex { get; private set; }
    }

    public partial class Label : Control
    {
        public Label() { }

        public Label(string text) : base(text) { }
    }

    public partial class Button : Control
    {
        public Button() { }

        public Button(string text) : base(text) { }
    }

    public partial class GroupBox : Control
    {
        public GroupBox() { }

        public GroupBox(string text) : base(text) { }
    }

    public partial class CheckBox : Control
    {
        public CheckBox() { }

        public CheckBox(string text) : base(text) { }

        public bool IsChecked { get; set; }
    }

    public partial class TextBox : Control
    {
        public bool IsReadOnly { get; set; }

        /// <summary>Whether the text shows as a password's mask.</summary>
        public bool PasswordMask { get; set; }

        public void AppendText(string added) { Text += added; }
    }

    /// <summary>A text box that shows a program's output as a shell does.</summary>
    public partial class ShellStyleTextBox : TextBox
    {
    }

    public partial class ComboBox : Control
    {
        private int selectedIndex = -1;

        public List<string> Items { get; } = new List<string>();

        /// <summary>Whether the user may type text that is none of the items.</summary>
        public bool IsTextEditable { get; set; }

        public int Count { get { return Items.Count; } }

        public void AddItem(string item) { Items.Add(item); }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // The index already selected is no change: the combo raises none.
                bool changed = value != selectedIndex;
                selectedIndex = value;
                if (value >= 0 && value < Items.Count) base.Text = Items[value];
                if (changed) SelectionChanged?.Invoke(this, new ComboBoxSelectionChangedEventArgs(value));
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                EditTextChanged?.Invoke(this, new EventArgs());
            }
        }

        public event ComboBoxSelectionChangedEventDelegate SelectionChanged;
        public event EventDelegate EditTextChanged;
    }

    public partial class Tab : Control
    {
        public Tab(string text) : base(text) { }
    }

    public partial class TabControl : Control
    {
        public List<Tab> Tabs { get; } = new List<Tab>();

        public int SelectedIndex { get; set; }
    }

    public enum SizeType
    {
        Absolute,
        Fixed = Absolute,
        Percent,
        AutoSize
    }

    /// <summary>A grid of rows and columns, each sized absolutely or in percent, whose cells hold controls.</summary>
    public partial class TableLayoutPanelObsolete : Control
    {
        private readonly List<float> columns = new List<float>();
        private readonly List<float> rows = new List<float>();
        private readonly Dictionary<int, Control> cells = new Dictionary<int, Control>();

        public int ColumnCount { get { return columns.Count; } }
        public int RowCount { get { return rows.Count; } }

        public void AddColumn(SizeType type, float size) { columns.Add(size); }

        public void AddRow(SizeType type, float size) { rows.Add(size); }

        public void SetCell(Control control, int row, int column) { SetCell(control, row, column, 1, 1); }

        public void SetCell(Control control, int row, int column, int rowSpan, int columnSpan)
        {
            cells[row * 1000 + column] = control;
            Controls.Add(control);
            control.Parent = this;
        }

        public Control GetCell(int row, int column)
        {
            Control control;
            return cells.TryGetValue(row * 1000 + column, out control) ? control : null;
        }
    }
}
