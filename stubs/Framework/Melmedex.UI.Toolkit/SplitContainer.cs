// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A control split in two panels, each holding one control. The stand-in draws nothing.</summary>
    public class SplitContainer : Control
    {
        public Control Panel1 { get; private set; }

        public Control Panel2 { get; private set; }

        public BorderStyle BorderStyle { get; set; }

        public void SetPanel1(Control control, bool fixedSize)
        {
            Panel1 = Replace(Panel1, control);
        }

        public void SetPanel2(Control control, bool fixedSize)
        {
            Panel2 = Replace(Panel2, control);
        }

        private Control Replace(Control old, Control control)
        {
            if (old != null) Controls.Remove(old);
            Controls.Add(control);
            return control;
        }
    }

    /// <summary>A split container with its panels side by side.</summary>
    public class HSplitContainer : SplitContainer
    {
    }

    public enum BorderStyle
    {
        None,
        FixedSingle,
        Fixed3D
    }
}
