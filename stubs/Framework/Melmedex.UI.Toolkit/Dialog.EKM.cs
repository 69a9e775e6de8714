// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    /// <summary>
    /// Where a display is available the dialog opens as a window of Mono's Windows Forms with its title and size
    /// (its controls are not drawn). While it is shown it takes its answers from DialogAnswers, one after another,
    /// until its own code ends it (sets DialogResult or closes it). An answer is either a result (OK, Cancel, Yes, No),
    /// or steps separated by ';': <c>Caption=value</c> types into the text box, combo box or check box the caption
    /// names (the label before it, or a check box's own text; a long caption by its first words), <c>select=text</c> selects the grid or list row that
    /// shows the text, <c>menu=text</c> runs that item of the context menu, and a bare text presses the button, radio
    /// button or menu item of that text.
    /// </summary>
    public partial class Dialog
    {
        private bool showing;

        /// <summary>Whether the dialog is on the screen (between ShowDialog and its end).</summary>
        public bool IsShowing { get { return showing; } }

        /// <summary>A dialog closed without a result while it was shown was cancelled.</summary>
        protected override void OnClosed()
        {
            if (showing && DialogResult == DialogResult.None) DialogResult = DialogResult.Cancel;
        }

        private void Run()
        {
            showing = true;
            Exception failure = null;
            try
            {
                if (NativeWindows.Available)
                    NativeWindows.ShowModal(Text, Width, Height, () => failure = AnswerAll());
                else
                    failure = AnswerAll();
            }
            finally
            {
                showing = false;
            }
            if (failure != null) throw failure;
        }

        /// <summary>Runs the dialog's showing and its answers; gives what failed.</summary>
        private Exception AnswerAll()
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
                    string[] steps = answer.Split(';').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
                    DialogResult result;
                    if (steps.Length == 1 && !steps[0].Any(char.IsDigit) && Enum.TryParse(steps[0], true, out result))
                    {
                        // Without an accept or cancel button for it, the button of that text is pressed.
                        Button button = result == DialogResult.OK && AcceptButton != null || result == DialogResult.Cancel && CancelButton != null ? null
                            : (Button)Find(c => c is Button && c.Visible && c.Enabled && Same(c.Text, steps[0]));
                        if (button != null) button.PerformClick();
                        if (DialogResult == DialogResult.None) Answer(result);
                        continue;
                    }
                    foreach (string step in steps) Do(step);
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
                Control field = Find(c => c.AcceptsInput && Same(CaptionOf(c), name)) ?? Find(c => c is CheckBox && Same(c.Text, name))
                    ?? Find(c => c.AcceptsInput && CaptionOf(c) != null && CaptionOf(c).StartsWith(name + " ", StringComparison.OrdinalIgnoreCase));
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
}
