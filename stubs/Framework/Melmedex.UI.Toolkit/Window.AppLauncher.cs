// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class Window
    {
        private readonly StatusBar statusBar = new StatusBar();

        public StatusBar StatusBar { get { return statusBar; } }

        public WindowState WindowState { get; set; }

        /// <summary>Raised by Close: a handler may keep the window open.</summary>
        public event WindowCloseEventDelegate BeforeClose;

        public new Drawing.Size Size
        {
            get { return new Drawing.Size(Width, Height); }
            set
            {
                Width = value.Width;
                Height = value.Height;
                OnSizeChanged(value);
            }
        }
    }

    public delegate void WindowCloseEventDelegate(object sender, WindowCloseEventArgs args);

    /// <summary>The status bar at a window's bottom.</summary>
    public partial class StatusBar : Control
    {
    }
}
