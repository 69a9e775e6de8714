/*
 * Lets the user copy the boundary condition currently selected in the owner dialog onto several
 * zones at once. The constructor stores the owning BCSettingDialog and builds the UI.
 * InitializeControls creates the label and a multi-select list filled by PopulateZoneList, and
 * InitializeMainPanel lays these out with an OK button. On OK the selected condition's id is read
 * from the owner and applied to each chosen zone through the owner's edit or add calls, and then
 * the dialog closes.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.ICEngine;
using Melmedex.Core.Units;

namespace Melmedex.ICEngine.GUI
{
    public class CopyBCDialog:Dialog
    {

        /// <summary>
        /// Owner dialog that supplies the selected boundary condition and receives the copies. It
        /// is null when the dialog is built with the parameterless constructor.
        /// </summary>
        BCSettingDialog _dialog;
        int initWidth = 210;
        int initHeight = 400;
        private  Dictionary<string, Melmedex.UI.Toolkit.Label> _idToLabel = new Dictionary<string, Melmedex.UI.Toolkit.Label>();
        private  Dictionary<string, Melmedex.UI.Toolkit.Control> _idToInputControl = new Dictionary<string, Melmedex.UI.Toolkit.Control>();
        private  Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        private  Dictionary<string, Melmedex.UI.Toolkit.TextBox> _idToText = new Dictionary<string, Melmedex.UI.Toolkit.TextBox>();
        private UtilityClass _utility = new UtilityClass();

        private Melmedex.UI.Toolkit.TableLayoutPanel _mainPanel;
        private Melmedex.UI.Toolkit.ListBox _zoneList;
        private Melmedex.UI.Toolkit.Button _ok;
      
        public CopyBCDialog(BCSettingDialog dialog)
        {
            _dialog = dialog;
            this.Location = new Melmedex.UI.Toolkit.Drawing.Point(100, 150);
            BuildUI();
        }
        public CopyBCDialog():this(null)
        {
            
        }
        void BuildUI()
        {
            this.Text = "Copy Boundary Condition";
            this.Size = new Melmedex.UI.Toolkit.Drawing.Size(initWidth, initHeight);
           
            BuildDialog();

        }
        void DetermineButtonState()

        {
          
        }
        
        void BuildDialog()
        {
            // InitializeControls must run first, because InitializeMainPanel reads _idToLabel and
            // _zoneList; an empty dictionary there would throw KeyNotFoundException.
            InitializeControls();
            
            _mainPanel = InitializeMainPanel();
            Melmedex.UI.Toolkit.Drawing.Size maxSize = new Melmedex.UI.Toolkit.Drawing.Size();
            Melmedex.UI.Toolkit.Drawing.Size minSize = new Melmedex.UI.Toolkit.Drawing.Size();

            // With the 210 by 400 defaults, the panel may range from 185 by 375 up to 210 by 400.
            maxSize.Height = initHeight;
            maxSize.Width = initWidth;
            minSize.Height = initHeight - 25;
            minSize.Width = initWidth - 25;
           
            _mainPanel.MaximumSize = maxSize;
            _mainPanel.MinimumSize = minSize;
           
            SetControl(_mainPanel);
        }

        void ok_Click(object sender,Melmedex.UI.Toolkit.EventArgs args)
        {
            string ns_Bc = "";
            string bc_id = "";
            // The key is read before the selection check, so the owner is queried even when no
            // zone is chosen. Only bc_id is used afterwards.
            _dialog.getSelectedBCKey(ref ns_Bc, ref bc_id);

            // With nothing selected the message is shown and the dialog stays open, because Close
            // is skipped.
            if (_zoneList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No zone is selected");
                return;
            }
            
            for (int i = 0; i < _zoneList.SelectedItems.Count; i++)
            {
                // Every selected zone is passed to editBCList with the copied id. Only when that
                // call returns -1 is addtoBCList called for the same zone.
                int result = _dialog.editBCList(_zoneList.SelectedItems[i].Text, bc_id);
                if (result == -1)
                {

                    _dialog.addtoBCList(_zoneList.SelectedItems[i].Text, bc_id);
                }

            }
            Close();
        }
        Melmedex.UI.Toolkit.TableLayoutPanel InitializeMainPanel()
        {
            Melmedex.UI.Toolkit.TableLayoutPanel mainPanel = new Melmedex.UI.Toolkit.TableLayoutPanel();
            // Four rows are added at 10, 70, 5 and 15 percent. Controls go at first indices 0, 1
            // and 3, so the 70 percent slot holds the zone list and index 2 gets no control.
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 10);
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 70);
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 5);
            mainPanel.Rows.Add(Melmedex.UI.Toolkit.TableLayoutSizeType.Percent, 15);
            mainPanel.Controls.Add(_idToLabel["Select Zones to Copy"], 0, 0);
            mainPanel.Controls.Add(_zoneList, 1, 0);
            _ok = _utility.GetButton("OK");
            _ok.Click += ok_Click;
            mainPanel.Controls.Add(_ok, 3, 0);
            return mainPanel;
        }
        private void InitializeControls()
        {
            List<string> controlsLabels = new List<string>();
            controlsLabels.Add("Select Zones to Copy");
            
            for (int i = 0; i < controlsLabels.Count; i++)
            {
                _idToLabel[controlsLabels[i]] = _utility.GetLabel(controlsLabels[i]);
            }
            _zoneList = new Melmedex.UI.Toolkit.ListBox();
            _zoneList.IsMultiSelectable = true; 

            PopulateZoneList();
            
        }

        private void PopulateZoneList()
        {
            // Clearing first keeps repeated calls from duplicating entries.
            _zoneList.Items.Clear();
            List<string> zoneList = ICUtility.GetNSList((int)ICUtility.NSType.ICE_NS_TYPE_BC, null);
            for (int i = 0; i < zoneList.Count; i++)
            {
                // LastIndexOf returns -1 when the text is absent, so a zone is kept only if its
                // name contains none of periodic, intf or sym anywhere. For example, inlet is
                // kept, while sym_plane and wall_intf2 are skipped.
                if (zoneList[i].LastIndexOf("periodic") < 0 && zoneList[i].LastIndexOf("intf") < 0 && zoneList[i].LastIndexOf("sym") < 0)
                {
                    _zoneList.Items.Add(zoneList[i]);
                }
            }
        }
    }
}
