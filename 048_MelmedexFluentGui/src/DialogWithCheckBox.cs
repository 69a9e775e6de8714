/*
 * A modal OK/Cancel dialog that shows a message above a checkbox and sizes its height to fit the
 * message. The constructor lays out a two-row table, with a stretching message row over a fixed
 * checkbox row, and measures how much height the window frame adds around it. ShowDialog fills
 * both texts, computes the size and shows the dialog; callers then read DialogResult and Checked.
 */
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

using System;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.Fluent.Gui
{
  internal class DialogWithCheckBox : PrebuiltDialog
  {
    private const int CheckBoxRowHeight = 50;
    private const int TableMargin = 10;
    private const int DialogWidth = 300;

    readonly Label _messageLabel;
    readonly CheckBox _checkBox;

    readonly int _spaceAroundTableLayoutPanel;

    public DialogWithCheckBox()
      : base(DialogButtons.OKCancel)
    {
      Text = "";
      Style = DialogStyle.SystemMenu | DialogStyle.Resizing | DialogStyle.Close;

      var table = new TableLayoutPanelObsolete();
      table.Margins = new Padding() { All = TableMargin };
      table.AddColumn(SizeType.Percent, 100);
      table.AddRow(SizeType.Percent, 100);
      table.AddRow(SizeType.Fixed, CheckBoxRowHeight);

      _messageLabel = new Label("No Message");
      table.SetCell(_messageLabel, 0, 0);

      _checkBox = new CheckBox() { Text = "No Message" };
      table.SetCell(_checkBox, 1, 0);

      MaximizeBox = false;
      MinimizeBox = false;
      HelpButton = false;

      SetControl(table);

      OkButton.Enabled = true;
      OkButton.Click += BtnOkClick;
      CancelButton.Click += BtnCancelClick;

      // This is the height the dialog adds beyond the table and its margins, reused by
      // ComputeDialogSize; a negative measurement falls back to 100.
      _spaceAroundTableLayoutPanel = Height - (table.Height + (2 * TableMargin));
      if (_spaceAroundTableLayoutPanel < 0)
        _spaceAroundTableLayoutPanel = 100;
    }

    public bool Checked
    {
      get { return _checkBox.IsChecked; }
    }

    private void BtnOkClick(object sender, EventArgs args)
    {
      DialogResult = DialogResult.OK;
      Hide();
    }

    private void BtnCancelClick(object sender, EventArgs args)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    public void ShowDialog(Window parent, string mainMessage, string baseMessage)
    {
      _checkBox.Text = baseMessage;
      _messageLabel.Text = mainMessage;
      Size = ComputeDialogSize(mainMessage);

      base.ShowDialog(parent);
    }

    private Size ComputeDialogSize(string mainMessage)
    {
      var font = _messageLabel.Font;
      SizeF x = Graphics.MeasureStringWithNonspecificGraphics(mainMessage, font);

      // Lines are estimated from the measured width over the 280-pixel usable width, plus one
      // spare line. For example, a 600-pixel message gives ceil(2.14) + 1 = 4 lines, and at 15
      // pixels per line that is a 60-pixel message row.
      int numLines = (int)Math.Ceiling(x.Width / (DialogWidth - (2 * TableMargin))) + 1;
      int heightMessage = (int)Math.Ceiling(numLines * x.Height);

      int heightDialog = heightMessage + CheckBoxRowHeight + _spaceAroundTableLayoutPanel;

      return new Size(DialogWidth, heightDialog);
    }
  }
}
