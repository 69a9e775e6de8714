/*
 * Small dialog that takes a crank angle and a description, checks that the angle parses as a
 * number, and hands both to the owning CrankAngleSelectionDialog through browseItemToCAListView.
 * Controls are created into ID-keyed dictionaries first, and the layout step then pulls them from
 * those dictionaries, so that order matters. The parent's return code decides whether an error is
 * shown and the dialog stays open, or the dialog closes.
 */
namespace Melmedex.ICEngine.GUI
{
    using System;
    using System.Collections.Generic;
    using Melmedex.UI.Toolkit;
    using EventArgs = Melmedex.UI.Toolkit.EventArgs;
    using Melmedex.UI.Toolkit.Drawing;

    public class BrowseCrankAngleDialog : Dialog
    {
        CrankAngleSelectionDialog _dialog;

        Int32 initWidth = 280;
        Int32 initHeight = 180;

        TableLayoutPanel _mainPanel;

        Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        UtilityClass _utility = new UtilityClass();
        Button _browse;
        Button _cancel;

        public BrowseCrankAngleDialog(CrankAngleSelectionDialog dialog)
        {
            _dialog = dialog;
            this.Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 150);
            this.BuildUI();
        }

        public BrowseCrankAngleDialog()
            : this(null)
        {
        }

        private void BuildUI()
        {
            this.Text = "Browse Mesh";
            this.Size = new Size(initWidth, initHeight);
            BuildDialog();
        }

        private void DetermineButtonState()
        {
            return;
        }

        private void BuildDialog()
        {
            // Labels and text boxes must exist before InitializeMainPanel looks them up in the
            // dictionaries.
            this.InitializeControls();

            _mainPanel = this.InitializeMainPanel();
            Size MaxPsize = new Size(initWidth, initHeight);
            // The panel is allowed to range from 255 by 155 up to the full 280 by 180 dialog size.
            Size MinPsize = new Size(initWidth - 25, initHeight - 25);
            _mainPanel.MaximumSize = MaxPsize;
            _mainPanel.MinimumSize = MinPsize;

            this.SetControl(_mainPanel);
        }

        private void browse_Click(object sender, EventArgs args)
        {
            try
            {
                // The parsed value is discarded, and this parse serves only as a check. AddAngle
                // converts the text again.
                double val = ICUtility.ConvertToDblICE(_idToText["Angle"].Text);
            }
            catch
            {
                MessageBox.Show("Incorrect number has been entered");
                return;
            }
            this.AddAngle();
            return;
        }

        private void cancel_Click(object sender, EventArgs args)
        {
            this.Close();
            return;
        }

        private void AddAngle()
        {
            // A return of -1 means an angle very close to this one is already listed, and -2 means
            // a wrong file type. In either case the dialog stays open so the user can retry. Any
            // other value closes it.
            int val = _dialog.browseItemToCAListView(ICUtility.ConvertToDblICE(_idToText["Angle"].Text), _idToText["Description"].Text);
            if (val == -1)
            {
                MessageBox.Show("Angle with very close value already exists");
                return;
            }
            if (val == -2)
            {
                MessageBox.Show("Incorrect file type");
                return;
            }
            this.Close();
        }

        private TableLayoutPanel InitializeMainPanel()
        {
            // This local shadows the field, which BuildDialog sets from the return value.
            TableLayoutPanel _mainPanel = new TableLayoutPanel();

            // Row 0 gets no control and acts as a spacer. Rows 1 and 2 hold Angle and Description,
            // and row 3 holds the two buttons.
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 10);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Percent, 30);
            _mainPanel.Columns.Add(TableLayoutSizeType.Percent, 40);
            _mainPanel.Columns.Add(TableLayoutSizeType.Percent, 60);
            List<string> selectedStrings = new List<string>();


            selectedStrings.Add("Angle");
            selectedStrings.Add("Description");

            int h = 0;
            for (int i = 0; i < selectedStrings.Count; i++)
            {
                // h stays 0, so labels go in column 0 and their inputs in column h + 1, which is
                // column 1.
                _mainPanel.Controls.Add(_idToLabel[selectedStrings[i]], i + 1, h);
                _mainPanel.Controls.Add(_idToInputControl[selectedStrings[i]], i + 1, h + 1);
            }

            _browse = _utility.GetButton("Browse");
            _browse.Click += new EventDelegate(this.browse_Click);
            _mainPanel.Controls.Add(_browse, 3, 0);

            _cancel = _utility.GetButton("Cancel");
            _cancel.Click += new EventDelegate(this.cancel_Click);
            _mainPanel.Controls.Add(_cancel, 3, 1);

            return _mainPanel;
        }

        private void InitializeControls()
        {
            List<string> strArray = new List<string>();
            strArray.Add("Angle");
            strArray.Add("Description");

            int i;
            for (i = 0; i <strArray.Count; i++)
            {
                _idToLabel[strArray[i]] = _utility.GetLabel(strArray[i]);
            }

            int j = 0;

            // The Angle box starts empty, so pressing Browse without typing fails the number check
            // in browse_Click.
            _idToText[strArray[j]] = _utility.GetTextBox("", true);
            _idToInputControl[strArray[j]] = _idToText[strArray[j]];
            j++;
            // The Description box starts with the text "By User".
            _idToText[strArray[j]] = _utility.GetTextBox("By User", false);
            _idToInputControl[strArray[j]] = _idToText[strArray[j]];
            j++;
        }
    }
}
