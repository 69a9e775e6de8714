// Stand-in of the host GUI toolkit's dialog (see README): in the toolkit-application assembly, so that the name does
// not clash with Melmedex.UI.Dialogs.Dialog in the parts that import both namespaces.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A toolkit dialog holding one control. The stand-in draws nothing.</summary>
    public partial class Dialog : Window
    {
        public enum DialogStartLocation { CenterOwner, CenterScreen, Center, Manual }

        public DialogStartLocation StartLocation { get; set; }

        public Control Control { get; private set; }

        public event System.EventHandler Closed;

        public void SetControl(Control control)
        {
            Control = control;
            Controls.Add(control);
        }

        public new void Close()
        {
            base.Close();
            if (!IsShown)
                Closed?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
