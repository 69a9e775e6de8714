// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public enum WindowState
    {
        Normal,
        Minimized,
        Maximized
    }

    /// <summary>A dialog shown modelessly (Show) stays open until it is closed; closing it raises Closed.</summary>
    public partial class Dialog
    {
        public bool TopMost { get; set; }
        public WindowState WindowState { get; set; }

        public event EventDelegate Closed;
        public event EventDelegate Activated;

        public new virtual void Show()
        {
            base.Show();
            Activated?.Invoke(this, new EventArgs());
            VisibilityChanged?.Invoke(this, new EventArgs());
        }

        public new virtual void Close()
        {
            base.Close();
            Closed?.Invoke(this, new EventArgs());
        }

        public void Dispose() { }
    }
}
