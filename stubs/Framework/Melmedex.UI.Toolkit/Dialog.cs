// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    /// <summary>
    /// A modal dialog. Its controls are the toolkit's plain controls and are not drawn; where a display is
    /// available it opens as a window of Mono's Windows Forms with its title and size. While it is shown it takes
    /// its answers from DialogAnswers, one after another, until its own code ends it (sets DialogResult or
    /// closes it). An answer is either a result (OK, Cancel, Yes, No), or steps separated by ';':
    /// <c>Caption=value</c> types into the text box, combo box or check box the caption names (the label before it,
    /// or a check box's own text), <c>select=text</c> selects the grid or list row that shows the text,
    /// <c>menu=text</c> runs that item of the context menu, and a bare text presses the button, radio button or
    /// menu item of that text.
    /// </summary>
    public partial class Dialog : Window
    {
        private DialogResult dialogResult = DialogResult.None;
        private bool showing;

        public DialogResult DialogResult
        {
            get { return dialogResult; }
            set { dialogResult = value; }
        }

        public bool MinimizeBox { get; set; } = true;
        public bool MaximizeBox { get; set; } = true;
        public Button AcceptButton { get; set; }
        public Button CancelButton { get; set; }

        /// <summary>Whether the dialog is on the screen (between ShowDialog and its end).</summary>
        public bool IsShowing { get { return showing; } }

        /// <summary>The control that fills the dialog.</summary>
        public Control Content { get; private set; }

        public event EventDelegate Activated;
        public event WindowCloseEventDelegate BeforeClose;

        protected void SetControl(Control control)
        {
            Content = control;
            Controls.Add(control);
        }

        public override IEnumerable<Control> Children { get { return Content != null ? new[] { Content } : Enumerable.Empty<Control>(); } }

        public DialogResult ShowDialog()
        {
            DialogResult = DialogResult.None;
            showing = true;
            Exception failure = null;
            try
            {
                if (NativeWindows.Available)
                    NativeWindows.ShowModal(Text, Width, Height, () => failure = Answer());
                else
                    failure = Answer();
            }
            finally
            {
                showing = false;
            }
            if (failure != null) throw failure;
            return DialogResult;
        }

        public DialogResult ShowDialog(Window owner) { return ShowDialog(); }

        public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner) { return ShowDialog(); }

        /// <summary>Ends the dialog; a dialog closed without a result was cancelled.</summary>
        public virtual void Close()
        {
            if (!showing) return;
            WindowCloseEventArgs args = new WindowCloseEventArgs();
            OnBeforeClose(args);
            BeforeClose?.Invoke(this, args);
            if (args.Cancel) return;
            if (DialogResult == DialogResult.None) DialogResult = DialogResult.Cancel;
        }

        protected virtual void OnShown(EventArgs args) { }

        protected virtual void OnBeforeClose(WindowCloseEventArgs args) { }

        /// <summary>Runs the dialog's showing and its answers; gives what failed.</summary>
        private Exception Answer()
        {
            try
            {
                OnShown(new EventArgs());
                Activated?.Invoke(this, new EventArgs());
                while (DialogResult == DialogResult.None)
                {
                    if (DialogAnswers.Count == 0)
                        throw new InvalidOperationException("No answer was given for the dialog '" + Text + "'." + Warnings());
                    string answer = DialogAnswers.Next(Text);
                    Console.WriteLine("dialog " + Text + ": " + answer);
                    foreach (string step in answer.Split(';').Select(s => s.Trim()).Where(s => s.Length > 0)) Do(step);
                    // A dialog that stays open shows why.
                    if (DialogResult == DialogResult.None && Warnings().Length > 0) Console.WriteLine("dialog " + Text + " stays open." + Warnings());
                }
                return null;
            }
            catch (Exception e)
            {
                if (DialogResult == DialogResult.None) DialogResult = DialogResult.Cancel;
                return e;
            }
        }

        private void Do(string step)
        {
            int equals = step.IndexOf('=');
            if (equals > 0)
            {
                string name = step.Substring(0, equals).Trim(), value = step.Substring(equals + 1).Trim();
                if (name == "select") { Select(value); return; }
                if (name == "menu") { RunMenuItem(value); return; }
                Control field = Find(c => c.AcceptsInput && Same(CaptionOf(c), name)) ?? Find(c => c is CheckBox && Same(c.Text, name));
                if (field == null) throw new InvalidOperationException("The dialog '" + Text + "' has no field '" + name + "'.");
                field.Enter(value);
                return;
            }
            Control button = Find(c => (c is Button || c is RadioButton) && c.Visible && Same(c.Text, step));
            if (button != null)
            {
                if (!button.Enabled) throw new InvalidOperationException("The button '" + step + "' of the dialog '" + Text + "' is disabled.");
                button.PerformClick();
                return;
            }
            DialogResult result;
            if (Enum.TryParse(step, true, out result)) { DialogResult = result; return; }
            throw new InvalidOperationException("The dialog '" + Text + "' has no button '" + step + "'.");
        }

        private void Select(string text)
        {
            foreach (Control control in All(this))
                if (control.SelectText(text)) return;
            throw new InvalidOperationException("The dialog '" + Text + "' shows no row '" + text + "'.");
        }

        private void RunMenuItem(string text)
        {
            if (ContextMenu.RunOpenItem(text)) return;
            throw new InvalidOperationException("The dialog '" + Text + "' has no menu item '" + text + "'.");
        }

        /// <summary>What the dialog's warning labels (red text) say, for the error of a dialog left without an answer.</summary>
        private string Warnings()
        {
            string[] texts = All(this).OfType<Label>().Where(l => l.Visible && l.ForeColor != null && l.ForeColor.Red > 0 && l.ForeColor.Green == 0 && !string.IsNullOrEmpty(l.Text.Trim()))
                .Select(l => l.Text.Trim()).ToArray();
            return texts.Length == 0 ? "" : " It says: " + string.Join(" ", texts);
        }

        /// <summary>The caption of a control: what its container says names it.</summary>
        private string CaptionOf(Control control)
        {
            return control.Parent != null ? control.Parent.CaptionOf(control) : null;
        }

        private Control Find(Func<Control, bool> match) { return All(this).FirstOrDefault(match); }

        private static IEnumerable<Control> All(Control root)
        {
            foreach (Control child in root.Children)
            {
                yield return child;
                foreach (Control inner in All(child)) yield return inner;
            }
        }

        /// <summary>Texts are alike without the access-key mark, a closing colon, blanks at the ends and case.</summary>
        private static bool Same(string text, string name)
        {
            if (text == null) return false;
            string plain = text.Replace("&", "").Trim().TrimEnd(':').Trim();
            return string.Equals(plain, name.Trim().TrimEnd(':').Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }

    public partial class WindowCloseEventArgs : EventArgs
    {
        /// <summary>Set by a handler to keep the window open.</summary>
        public bool Cancel { get; set; }
    }
}
