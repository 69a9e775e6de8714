// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A scrolled area that holds one control. The stand-in draws nothing.</summary>
    public partial class ScrollArea : Control
    {
        public Control Content { get; private set; }

        public void SetControl(Control control)
        {
            if (Content != null) Controls.Remove(Content);
            Content = control;
            Controls.Add(control);
        }
    }
}
