// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A dialog shown modeless and closed.</summary>
    public partial class Dialog
    {
        /// <summary>Where a dialog opens.</summary>
        public enum DialogStartLocation
        {
            Manual,
            Center,
            OwnerCenter
        }

        public DialogStartLocation StartLocation { get; set; }


        public event System.EventHandler<WindowCloseEventArgs> BeforeClose;
        public event System.EventHandler<EventArgs> Closed;
        public event System.EventHandler<EventArgs> VisibilityChanged;

        public override void Show()
        {
            base.Show();
            VisibilityChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>Shows the dialog modeless over its owner.</summary>
        public void Show(object owner) { Show(); }

        /// <summary>Closes the dialog unless a BeforeClose handler interrupts it.</summary>
        public override void Close()
        {
            WindowCloseEventArgs args = new WindowCloseEventArgs();
            BeforeClose?.Invoke(this, args);
            if (args.InterruptClose) return;
            base.Close();
            Closed?.Invoke(this, new EventArgs());
        }


        public void Dispose() { }
    }
}
