/*
 * Asks for a name and copies the owner dialog's currently selected spark under that name.
 * Construction stores the owning BCSettingDialog. InitializeControls then creates a label and a
 * text box holding a default name, and InitializeMainPanel lays them out with an OK button. On OK
 * the selected spark's id comes from the owner and is passed with the typed name to addSparkList.
 * The dialog closes unless that call returns -1.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.ICEngine;
using Melmedex.Core.Units;

namespace Melmedex.ICEngine.GUI
{
    public class CopySparkDialog:Dialog
    {

        BCSettingDialog _dialog;
        int initWidth = 210;
        int initHeight = 120;
        private Dictionary<string, Melmedex.UI.Toolkit.Label> _idToLabel = new Dictionary<string, Melmedex.UI.Toolkit.Label>();
        private Dictionary<string, Melmedex.UI.Toolkit.Control> _idToInputControl = new Dictionary<string, Melmedex.UI.Toolkit.Control>();
        private Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        private Dictionary<string, Melmedex.UI.Toolkit.TextBox> _idToText = new Dictionary<string, Melmedex.UI.Toolkit.TextBox>();
        private UtilityClass _utility = new UtilityClass();

        private Melmedex.UI.Toolkit.TableLayoutPanel _mainPanel;
        private Melmedex.UI.Toolkit.Button _ok;
      
        public CopySparkDialog(BCSettingDialog dialog)
        {
            // Stored before BuildUI because InitializeControls reads it to number the default
            // name.
            _dialog = dialog;
            this.Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 150);
            BuildUI();
        }
        public CopySparkDialog() : this(null)
        {
            
        }
        void BuildUI()
        {
            this.Text = "Copy Spark";
            this.Size = new Melmedex.UI.Toolkit.Drawing.Size(initWidth, initHeight);
           
            BuildDialog();

        }
        void DetermineButtonState()

        {
          
        }
        
        void BuildDialog()
        {
            InitializeControls();
            
            _mainPanel = InitializeMainPanel();

            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();

            maxSize.Height = initHeight;
            maxSize.Width = initWidth;
            minSize.Height = initHeight - 25;
            minSize.Width = initWidth - 25;
           
            _mainPanel.MaximumSize = maxSize;
            _mainPanel.MinimumSize = minSize;
           
            SetControl(_mainPanel);
        }

        void ok_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {
            string ns_Name = "";
            string id = "";
            _dialog.getSelectedSparkKey(ref ns_Name, ref id);


            // The name is read from the text box registered under Spark Name. A -1 result shows
            // the message and returns without Close, leaving the dialog open for another name.
            int result = _dialog.addSparkList(_idToText["Spark Name"].Text, id);
            if (result == -1)
            {
                MessageBox.Show("Spark with this name already exist");
                return;
            }
            
            Close();
        }
        Melmedex.UI.Toolkit.TableLayoutPanel InitializeMainPanel()
        {
            Melmedex.UI.Toolkit.TableLayoutPanel mainPanel = new Melmedex.UI.Toolkit.TableLayoutPanel();
            
            // Three rows of 34, 33 and 33 percent share one full-width column. With the single
            // entry, the loop puts the label at index 0 and the text box at 1, and the OK button
            // takes index 2.
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 34);
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 33);
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 33);
            
            mainPanel.Columns.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 100);


            List<string> controls = new List<string>();
            controls.Add("Spark Name");
           

            int row = 0;

            for (int i = 0; i < controls.Count; i++)
            {
                mainPanel.Controls.Add(_idToLabel[controls[i]], i, row);
                mainPanel.Controls.Add(_idToInputControl[controls[i]], i+1, row);
            }

            _ok = _utility.GetButton("OK");
            _ok.Click += ok_Click;
            mainPanel.Controls.Add(_ok, 2, 0);

            return mainPanel;
        }
        private void InitializeControls()
        {
            List<string> controlsLabels = new List<string>();
            controlsLabels.Add("Spark Name");
            // With an owner reporting 2 sparks the default is Spark-2. Without an owner the box
            // starts empty, unlike the copy-injection dialog's fallback name.
            string sparkName = _dialog == null ? "" : "Spark-" + _dialog.getSparkCount().ToString();

            for(int i=0;i<controlsLabels.Count;i++)
            {
                _idToLabel[controlsLabels[i]] = _utility.GetLabel(controlsLabels[i]);
            }
            int index =0;
            // The text box is stored twice: in _idToText for ok_Click to read its text, and in
            // _idToInputControl for placement in the layout.
            _idToText[controlsLabels[index]] = _utility.GetTextBox(sparkName, false);
            _idToInputControl[controlsLabels[index]] = _idToText[controlsLabels[index]];
            index++;
            
        }

    }
}
