/*
 * Asks for a name and copies the owner dialog's currently selected injection under that name.
 * Construction stores the owning BCSettingDialog. InitializeControls then builds a label and a
 * text box prefilled with a default name, and InitializeMainPanel places them with an OK button.
 * On OK the selected injection's id is fetched from the owner and passed with the typed name to
 * addInjectionList. The dialog closes only when that call does not return -1.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.ICEngine;
using Melmedex.Core.Units;

namespace Melmedex.ICEngine.GUI
{
    public class CopyInjectionDialog:Dialog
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
      

        public CopyInjectionDialog(BCSettingDialog dialog)
        {
            // Stored before BuildUI because InitializeControls reads it to number the default
            // name.
            _dialog = dialog;
            this.Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 150);
            BuildUI();
        }
        public CopyInjectionDialog() : this(null)
        {
            
        }
        void BuildUI()
        {
            this.Text = "Copy Injection";
            this.Size = new Melmedex.UI.Toolkit.Drawing.Size(initWidth, initHeight);
           
            BuildDialog();

        }
        void DetermineButtonState()

        {
          
        }
        
        void BuildDialog()
        {
            // Controls must exist before the layout looks them up by caption.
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
            _dialog.getSelectedInjectionKey(ref ns_Name, ref id);


            // The name comes from the text box registered under Injection Name. A -1 result shows
            // the message and returns without Close, so the user can change the name and press OK
            // again.
            int result = _dialog.addInjectionList(_idToText["Injection Name"].Text, id);
            if (result == -1)
            {
                MessageBox.Show("Injection with this name already exist");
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
            controls.Add("Injection Name");
           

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
            controlsLabels.Add("Injection Name");
            // With an owner reporting 3 injections, the default name is Injection-3; without an
            // owner it is plain Injection.
            string injectionName = _dialog != null ? "Injection-" + _dialog.getInjectionCount().ToString() : "Injection";

            for(int i=0;i<controlsLabels.Count;i++)
            {
                _idToLabel[controlsLabels[i]] = _utility.GetLabel(controlsLabels[i]);
            }
            int index =0;
            // The text box is stored twice: in _idToText so ok_Click can read its text, and in
            // _idToInputControl so the layout can place it.
            _idToText[controlsLabels[index]] = _utility.GetTextBox(injectionName, false);
            _idToInputControl[controlsLabels[index]] = _idToText[controlsLabels[index]];
            index++;
            
        }

    }
}
