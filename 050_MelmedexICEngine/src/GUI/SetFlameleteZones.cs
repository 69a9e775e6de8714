/*
 * Lets the user pick which named zones are flamelet zones from a multi-select list and hands the
 * choice back to the owning BCSettingDialog. The constructor builds the UI once.
 * InitializeControls makes the label and the list, fills the list from ICUtility.GetNSList and
 * pre-selects entries from the owner's stored comma-separated string. InitializeMainPanel then
 * lays these out with an OK button. Pressing OK writes the selection back through
 * SetFlameletZoneList in the same comma-separated form and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Utilities;

using Melmedex.ICEngine.Commands;
namespace Melmedex.ICEngine.GUI
{
    public class SetFlameleteZones : Dialog
    {
        #region CTOR
        public SetFlameleteZones(BCSettingDialog dialog)
        {
            // _dialog must be set before BuildUI, since MarkSelectedZones reads the stored zone
            // list from it while the controls are being built.
            _dialog = dialog;
            Location = new Point(100, 150);
            BuildUI();
        }

        /// <summary>
        /// With no owning dialog there is no stored list, so every zone starts selected.
        /// </summary>
        public SetFlameleteZones()
            : this(null)
        {
        }
        #endregion
        #region "Varialbes"
        BCSettingDialog _dialog;
        int initWidth = 200;
        int initHeight = 260;
        TableLayoutPanel _mainPanel = null;
        /// <summary>
        /// Labels keyed by their own caption text; InitializeMainPanel looks up "Select Zones"
        /// here.
        /// </summary>
        Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        UtilityClass _utility = new UtilityClass();
        Button _ok = null;
        ListBox _zoneList = null;
        #endregion
        #region Methods

        private void BuildUI()
        {
            Text = "Set Flamelet Zones";
            Size = new Size(initWidth, initHeight);

            BuildDialog();

        }
        void DetermineButtonState()
        {
        }
        /// <summary>
        /// InitializeControls has to run first, because InitializeMainPanel reads _zoneList and the
        /// "Select Zones" label and would otherwise hit a null list or a missing key.
        /// </summary>
        private void BuildDialog()
        {
            InitializeControls();
            _mainPanel = InitializeMainPanel();
            SetControl(_mainPanel);
        }

        private void ok_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {

            // Every selected name is followed by a comma, so picking zoneA and zoneB yields
            // "zoneA,zoneB,"; MarkSelectedZones reads this same format back.
            string selzone = "";
            // An empty selection is refused and the dialog stays open, so this method never hands
            // the owner an empty string.
            if (_zoneList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No zone is selected");
                return;
            }
            for (int i = 0; i < _zoneList.SelectedItems.Count; i++)
            {
                selzone += _zoneList.SelectedItems[i].Text+",";
            }
            _dialog.SetFlameletZoneList(selzone);
            Close();
        }
        /// <summary>
        /// Only rows are defined here (10/60/10/15 percent). The label, list and OK button are
        /// placed at first index 0, 1 and 3, which leaves index 2 empty.
        /// </summary>
        TableLayoutPanel InitializeMainPanel()
        {
            TableLayoutPanel retValue = new TableLayoutPanel();
            retValue.Rows.Add(TableLayoutSizeType.Percent, 10);
            retValue.Rows.Add(TableLayoutSizeType.Percent, 60);
            retValue.Rows.Add(TableLayoutSizeType.Percent, 10);
            retValue.Rows.Add(TableLayoutSizeType.Percent, 15);
            retValue.Controls.Add(_idToLabel["Select Zones"],0,0);
            retValue.Controls.Add(_zoneList, 1, 0);
            // The OK button is created here rather than in InitializeControls, so its Click
            // handler is attached whenever this panel is built, which happens once per dialog.
            _ok = _utility.GetButton("OK");
            _ok.Click += new EventDelegate(ok_Click);
            retValue.Controls.Add(_ok,3,0);
            return retValue;
        }

        void InitializeControls()
        {
            List<string> prop = new List<string>();
            prop.Add("Select Zones");

            for (int iter = 0; iter < prop.Count; iter++)
            {
                _idToLabel[prop[iter]] = _utility.GetLabel(prop[iter]);
            }
            _zoneList = new ListBox();
            // Multi-select is required because ok_Click and MarkSelectedZones both work with
            // several selected items.
            _zoneList.IsMultiSelectable = true;
            _zoneList.MaximumSize = new Size(160, 180);
            _zoneList.MinimumSize = new Size(150, 160);
            PopulateZoneList();
            MarkSelectedZones();
        }

        void PopulateZoneList()
        {
            // Clearing first keeps the list free of duplicates if it is refilled; the indices that
            // MarkSelectedZones selects are positions in this list.
            _zoneList.Items.Clear();
            List<string> namedZoneList = ICUtility.GetNSList(2, null);
            for (int iter = 0; iter < namedZoneList.Count; iter++)
            {
                _zoneList.Items.Add(namedZoneList[iter]);
            }
        }
        /// <summary>
        /// Pre-selects zones from the owner's stored string. A missing owner or an empty string
        /// selects every item. Otherwise only stored names still present in the list are selected,
        /// so a non-empty string that matches no item leaves nothing selected.
        /// </summary>
        void MarkSelectedZones()
        {
            string stringzoneList = "";
            bool selectAll = false;
            if (_dialog != null)
                _dialog.GetFlameletZoneList(ref stringzoneList);
            if (string.IsNullOrEmpty(stringzoneList))
            {
                selectAll = true;
            }
            if (!selectAll)
            {
                // For "zoneA,zoneB," the split gives "zoneA", "zoneB" and an empty entry from the
                // trailing comma; each entry found among the items adds that item's index, and the
                // rest are passed over.
                string[] finalList = stringzoneList.Split(',');
                if(finalList.Length==0)
                {
                    selectAll = true;
                }
                IList<int> selectedList = new List<int>();
                for (int iter = 0; iter < finalList.Length; iter++)
                {
                    if (_zoneList.Items.Contains(finalList[iter]))
                    {
                        selectedList.Add(_zoneList.Items.IndexOf(finalList[iter]));
                    }
                }
                _zoneList.SelectIndices(selectedList);
            }
            if (selectAll)
            {
                IList<int> selectedList = new List<int>();
                for (int iter = 0; iter < _zoneList.Items.Count; iter++)
                {
                    selectedList.Add(iter);
                }
                _zoneList.SelectIndices(selectedList);
            }
        }
        
        #endregion
    }
}
