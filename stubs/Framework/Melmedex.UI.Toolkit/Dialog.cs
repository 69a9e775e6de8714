// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A modal dialog. The stand-in draws nothing: showing it raises its Shown handling, and the answer (OK,
    /// Cancel, ...) comes from DialogAnswers, unless its own code sets DialogResult while it is shown; an OK or Cancel
    /// answer presses the dialog's accept or cancel button where it has one.</summary>
    public partial class Dialog : Window, System.IDisposable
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
            Run();
            return DialogResult;
        }

        /// <summary>A result answer: where the dialog has a button for it, it presses that button, whose handling
        /// closes the dialog.</summary>
        private void Answer(DialogResult answer)
        {
            Button button = answer == DialogResult.OK ? AcceptButton : answer == DialogResult.Cancel ? CancelButton : null;
            if (button != null) button.PerformClick();
            if (DialogResult == DialogResult.None) DialogResult = answer;
        }

        public DialogResult ShowDialog(Window owner) { return ShowDialog(); }

        public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner) { return ShowDialog(); }

        protected virtual void OnShown(EventArgs args) { }
    }
}
