// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>The look and place of a control; the stand-in keeps them and draws nothing.</summary>
    public partial class Control
    {
        public bool Visible { get; set; } = true;
        public Drawing.Font Font { get; set; } = new Drawing.Font("Segoe UI", 9f);
        public Melmedex.Utilities.Color ForeColor { get; set; }
        public Melmedex.Utilities.Color BackColor { get; set; }
        public Drawing.Size MinimumSize { get; set; }
        public Drawing.Size MaximumSize { get; set; }
        public Drawing.Size Size { get; set; }
        public Drawing.Size ClientSize { get; set; }
        public Drawing.Point Location { get; set; }
        public Alignment Alignment { get; set; }

        public Drawing.Rectangle Bounds
        {
            get { return new Drawing.Rectangle(Location.X, Location.Y, Size.Width, Size.Height); }
        }

        public event System.EventHandler<EventArgs> GotFocus;
        public event SizeChangedEventDelegate SizeChanged;

        /// <summary>The native window of the control: the stand-in has none.</summary>
        public System.IntPtr Handle { get { return System.IntPtr.Zero; } }

        /// <summary>The point of the control's client area on the screen.</summary>
        public Drawing.Point PointToGlobal(Drawing.Point point)
        {
            return new Drawing.Point(Location.X + point.X, Location.Y + point.Y);
        }

        protected void OnSizeChanged(SizeChangedEventArgs args) { SizeChanged?.Invoke(this, args); }

        /// <summary>The control takes the focus (a user clicks into it).</summary>
        public void TakeFocus()
        {
            Focus();
            GotFocus?.Invoke(this, new EventArgs());
        }
    }

    public partial class ComboBox
    {
        /// <summary>The text of the selected item; empty where none is selected.</summary>
        public string SelectedText { get { return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : string.Empty; } }
    }

    public partial class GroupBox
    {
        public void SetControl(Control control) { Controls.Add(control); }
    }
}
