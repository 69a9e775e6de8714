// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A modal dialog. The stand-in draws nothing: showing it raises its Shown handling, and the answer (OK,
    /// Cancel, ...) comes from DialogAnswers, unless its own code sets DialogResult while it is shown.</summary>
    public partial class Dialog : Window
    {
        public DialogResult DialogResult { get; set; } = DialogResult.None;

        public bool MinimizeBox { get; set; } = true;
        public bool MaximizeBox { get; set; } = true;

        /// <summary>The control that fills the dialog.</summary>
        public Control Content { get; private set; }

        public void SetControl(Control control)
        {
            Content = control;
            Controls.Add(control);
        }

        public DialogResult ShowDialog()
        {
            DialogResult = DialogResult.None;
            OnShown(new EventArgs());
            if (DialogResult == DialogResult.None)
                DialogResult = (DialogResult)System.Enum.Parse(typeof(DialogResult), DialogAnswers.Next(Text), true);
            return DialogResult;
        }

        public DialogResult ShowDialog(Window owner) { return ShowDialog(); }

        public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner) { return ShowDialog(); }

        protected virtual void OnShown(EventArgs args) { }
    }
}
