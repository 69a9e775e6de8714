// Example helper: drives a form's controls by name, the way a user does.
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Melmedex.TurboSystem.Example
{
    public static class FormDriver
    {
        public static Control Find(Form form, string name)
        {
            Control[] found = form.Controls.Find(name, true);
            if (found.Length == 0)
                throw new ArgumentException("The form has no control " + name);
            return found[0];
        }

        /// <summary>Raises the form's Activated event, as the window manager does when the form gets the focus.</summary>
        public static void Activate(Form form)
        {
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        public static void Enter(Form form, string name, string text)
        {
            Control control = Find(form, name);
            if (control is CheckBox) ((CheckBox)control).Checked = bool.Parse(text);
            else if (control is RadioButton) ((RadioButton)control).Checked = bool.Parse(text);
            else if (control is ComboBox) ((ComboBox)control).SelectedIndex = int.Parse(text);
            else control.Text = text;
            Application.DoEvents();
        }

        /// <summary>Types the text into the named box and leaves it, which enters it.</summary>
        public static void Type(Form form, string name, string text)
        {
            Control control = Find(form, name);
            control.Text = text;
            typeof(Control).GetMethod("OnLostFocus", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Presses a tool strip's button that opens a save dialog, and presses the dialog's Save, keeping the file name it offers.</summary>
        public static void ClickSaving(Form form, string strip, string item)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    Button save = open == form ? null : FindButton(open, "Save");
                    if (save == null) continue;
                    timer.Stop();
                    save.PerformClick();
                    return;
                }
            };
            timer.Start();
            ((ToolStrip)Find(form, strip)).Items[item].PerformClick();
            timer.Dispose();
            Application.DoEvents();
        }

        private static Button FindButton(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                Button found = control is Button && control.Visible && control.Text.Replace("&", "") == text ? (Button)control : FindButton(control, text);
                if (found != null) return found;
            }
            return null;
        }

        public static void Click(Form form, string name)
        {
            ((Button)Find(form, name)).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Prints each result label as "name = text", in the order of the form.</summary>
        public static void PrintLabels(Control parent, string prefix, TextWriter output)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Label && control.Name.StartsWith(prefix) && !control.Name.EndsWith("Title") && control.Text.Length > 0 && char.IsDigit(control.Text[control.Text.Length - 1]))
                    output.WriteLine(control.Name + " = " + control.Text);
                PrintLabels(control, prefix, output);
            }
        }
    }
}
