// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A window of the host's GUI: its title, place, size and contents; the start draws none.</summary>
    public partial class Window
    {
        private readonly List<object> contents = new List<object>();

        public string Text { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public bool IsShown { get; private set; }
        public IList<object> Contents { get { return contents; } }

        public void Add(object control) { contents.Add(control); }

        public void Show() { IsShown = true; }

        public void Close()
        {
            var args = new WindowCloseEventArgs();
            OnBeforeClose(args);
            BeforeClose?.Invoke(this, args);
            if (args.InterruptClose)
            {
                // A dialog kept open has no result yet: it waits for its next answer.
                Dialog dialog = this as Dialog;
                if (dialog != null && dialog.IsShowing) dialog.DialogResult = DialogResult.None;
                return;
            }
            IsShown = false;
            OnClosed();
        }
    }
}
