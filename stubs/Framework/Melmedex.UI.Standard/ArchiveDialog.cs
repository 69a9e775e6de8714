// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Persistence.Commands;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Standard
{
    /// <summary>Asks which optional items (ArchiveSettings' options) an archive holds: a check box each, OK and Cancel.
    /// OK keeps the choices in ArchiveSettings.</summary>
    public partial class ArchiveDialog : Dialog
    {
        private static readonly string[] options = { "UserFiles", "DPFiles", "ExternalFiles" };
        private readonly Dictionary<string, CheckBox> boxes = new Dictionary<string, CheckBox>();

        public ArchiveDialog(GuiOperationContext context, string title, string prompt, string okText)
        {
            Text = title;
            TableLayoutPanel panel = new TableLayoutPanel();
            SetControl(panel);
            panel.Columns.Add(TableLayoutSizeType.Percent, 100);
            panel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            panel.Controls.Add(new Label(prompt), 0, 0);
            foreach (string option in options)
            {
                CheckBox box = new CheckBox(ArchiveSettings.Instance.GetArchiveLabel(option)) { IsChecked = ArchiveSettings.Instance.GetArchiveOption(option) };
                boxes[option] = box;
                panel.Rows.Add(TableLayoutSizeType.Absolute, 30);
                panel.Controls.Add(box, panel.Rows.Count - 1, 0);
            }
            Button ok = new Button(okText), cancel = new Button("Cancel");
            ok.Click += (sender, args) =>
            {
                foreach (KeyValuePair<string, CheckBox> box in boxes) ArchiveSettings.Instance.SetArchiveOption(box.Key, box.Value.IsChecked);
                DialogResult = DialogResult.OK;
            };
            cancel.Click += (sender, args) => DialogResult = DialogResult.Cancel;
            panel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            panel.Controls.Add(ok, panel.Rows.Count - 1, 0);
            panel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            panel.Controls.Add(cancel, panel.Rows.Count - 1, 0);
        }
    }
}
