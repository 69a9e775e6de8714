/*
 * Lets the user edit a list of patch strings such as "zones=A,B,;quantity=Pressure,;Value=5;",
 * read from and handed back to a BCSettingDialog owner. The constructor reads the owner's list.
 * BuildUI then creates the controls before laying them out, because the layout step fills the
 * variable and zone lists and shows the patches. Create builds a new string from the selected
 * zones, the selected variable and the value box. It first strips those zones from older patches
 * of the same variable, then drops any patch left with no zones. Delete removes the selected
 * string, and Close hands the list back to the owner.
 */
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ICEngine.GUI
{
    public class PatchDialog : Dialog
    {
        /// <summary>
        /// Owner that supplies the patch list, labels, buttons, text boxes and variable names, and
        /// receives the edited list on Close.
        /// </summary>
        private BCSettingDialog _dialog;
        private TableLayoutPanel _mainPanel;
        /// <summary>
        /// Context menu for the variable list; it is shown only by a right-click there and holds
        /// one item, "Add new variable".
        /// </summary>
        private ContextMenu _rightclickMenu;
        private MenuItem _menuItem;
        public PatchDialog(BCSettingDialog dialog)
        {
            _dialog = dialog;
            this.Location = new Point(100, 150);
            // The out argument replaces the empty list from the field initializer. This must come
            // before BuildUI, because building the layout cleans and displays this list.
            _dialog.GetPatchList(out _patchList);
            BuildUI();
        }

        public PatchDialog() : this(null)
        {

        }

        private void BuildUI()
        {
            Text = "Patching Zones";
            Size = new Size(initWidth, initHeight);
            // Controls must exist before BuildDialog, since the main panel places _variableList,
            // _zoneList and the label and input dictionaries that InitializeControls fills.
            InitializeControls();
            BuildDialog();
        }

        void DetermineButtonState()
        {
        }

        void BuildDialog()
        {
            _mainPanel = InitializeMainPanel();
            this.SetControl(_mainPanel);
        }

        TableLayoutPanel InitializeMainPanel()
        {
            List<string> texts = new List<string>() { "Variable", "Zone", "Value" };

            var numberOfRows = texts.Count;
            // Integer division: three texts give 100/4 = 25, and that percentage is used for every
            // row added below.
            var height = 100/(numberOfRows+1);
            TableLayoutPanel mainPanel = new TableLayoutPanel();
            mainPanel.Columns.Add(TableLayoutSizeType.Percent, 3);
            mainPanel.Columns.Add(TableLayoutSizeType.Percent, 35);
            mainPanel.Columns.Add(TableLayoutSizeType.Percent, 35);
            mainPanel.Columns.Add(TableLayoutSizeType.Percent, 25);
            mainPanel.Columns.Add(TableLayoutSizeType.Percent, 2);
            // The bounds 0 to 18 inclusive add 19 rows, each with the same percentage height.
            for (var loopCounter = 0; loopCounter <= 18; loopCounter++)
            {
                mainPanel.Rows.Add(TableLayoutSizeType.Percent, height);
            }
            
            int rowCount = 1, colCount = 2;
            mainPanel.Controls.Add(_variableList, colCount, rowCount, 5, 1);
            mainPanel.Controls.Add(_dialog.GetLabel("Patched Zones"), colCount + 6, rowCount, 1, 3);
            mainPanel.Controls.Add(_patchdisplayList, colCount + 7, rowCount, 7, 3);
            rowCount++;
            mainPanel.Controls.Add(_zoneList, colCount, rowCount, 5, 1);
            rowCount = 1; colCount = 1;
            // Each text gets its label in row i+1. Only "Value" has an input control, so only that
            // row also gets a text box.
            for (int i = 0; i < texts.Count; i++)
            {
                mainPanel.Controls.Add(_idToLabel[texts[i]], colCount, i + 1);
                if (_idToInputControl.ContainsKey(texts[i]))
                {
                    mainPanel.Controls.Add(_idToInputControl[texts[i]], colCount + 1, i + 1);
                }
                rowCount++;
            }
            mainPanel.Controls.Add(InitializeOkButtonPanel(), 17, 1, 2, 3);
            // Lists are filled after the layout is built. The owner's patches lose any entry with
            // an empty zones field before they are first displayed.
            PopulateLists();
            PupulatezoneList();
            deletcPatchWithEmptyZone();
            PopulateListBox(_patchdisplayList, _patchList);
            return mainPanel;
        }

        TableLayoutPanel InitializeOkButtonPanel()
        {
            TableLayoutPanel buttonPanel = new TableLayoutPanel();
            buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 70);
            buttonPanel.Rows.Add(TableLayoutSizeType.Percent, 30);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 2);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 3);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 3);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 30);
            buttonPanel.Columns.Add(TableLayoutSizeType.Percent, 2);
            // Dictionary keys differ from captions: "Patch" holds the Create button and "Cancel"
            // holds the Close button.
            _idToButton["Patch"] = _dialog.GetButton("Create");
            _idToButton["Patch"].Click += new EventDelegate(patch_Click);
            buttonPanel.Controls.Add(_idToButton["Patch"], 0, 1);

            _idToButton["Delete"] = _dialog.GetButton("Delete");
            _idToButton["Delete"].Click += new EventDelegate(delete_Click);
            buttonPanel.Controls.Add(_idToButton["Delete"], 0, 3);

            _idToButton["Cancel"] = _dialog.GetButton("Close");
            _idToButton["Cancel"].Click += new EventDelegate(cancel_Click);
            buttonPanel.Controls.Add(_idToButton["Cancel"], 0, 5);
            return buttonPanel;
        }

        private void delete_Click(object sender, EventArgs args)
        {
            if (_patchdisplayList.SelectedItems.Count <= 0)
            {
                MessageBox.Show("No item is selected");
                return;
            }
            // Only the first entry in the selection is removed, and List.Remove drops only the
            // first equal string, so with duplicates one copy stays.
            if (_patchList.Contains(_patchdisplayList.SelectedItems[0].Text))
            {
                _patchList.Remove(_patchdisplayList.SelectedItems[0].Text);
                PopulateListBox(_patchdisplayList, _patchList);
            }
        }

        private void cancel_Click(object sender, EventArgs args)
        {
            // Edits made in this dialog reach the owner through this call.
            _dialog.SetPatchList(_patchList);
            Close();
        }
        int initWidth = 450;
        int initHeight = 450;
        /// <summary>
        /// Working copy of the patch strings; the display list box is rebuilt from it after every
        /// change.
        /// </summary>
        List<string> _patchList = new List<string>();
        Dictionary<string, Label> _idToLabel = new Dictionary<string, Label>();
        /// <summary>
        /// Holds only the "Value" text box, which is index 1 of the texts list in
        /// InitializeControls.
        /// </summary>
        Dictionary<string, Control> _idToInputControl = new Dictionary<string, Control>();
        Dictionary<string, ICEComboBox> _idToCombo = new Dictionary<string, ICEComboBox>();
        Dictionary<string, TextBox> _idToText = new Dictionary<string, TextBox>();
        
        /// <summary>
        /// Keys are "Patch", "Delete" and "Cancel", set when the button panel is built.
        /// </summary>
        Dictionary<string, Button> _idToButton = new Dictionary<string, Button>();
        ListBox _zoneList;
        ListBox _variableList;
        ListBox _patchdisplayList;
        void InitializeControls()
        {
            List<string> texts = new List<string>();
            texts = new List<string>() { "Variable", "Value", "Zone" };

            for (int i = 0; i < texts.Count; i++)
            {
                // Every name gets a label, but only the "Value" label is later rewritten with a
                // unit.
                _idToLabel[texts[i]] = _dialog.GetLabel(texts[i]);
            }
            int index = 1;
            
            _idToText[texts[index]] =   _dialog.GetTextBox("", true);
            _idToInputControl[texts[index]] = _idToText[texts[index]];
            index++;

            _zoneList = new ListBox();
            // Zones allow several selections, so one Create call can patch many zones. Variables
            // allow one, which CheckAndEditPrevousPatchZone relies on by reading item 0.
            _zoneList.IsMultiSelectable = true;
            _variableList = new ListBox();
            _variableList.SelectionChanged += variableList_SelectionChanged;
            _variableList.MouseDown += variableList_mousedown;
            _variableList.IsMultiSelectable = false;
            _patchdisplayList = new ListBox();
            _patchdisplayList.IsMultiSelectable = false;
            _rightclickMenu = new ContextMenu();
            _rightclickMenu.Visible = false;
            _menuItem = new MenuItem()
            {
                Text = "Add new variable"
            };

            _menuItem.Clicked += menuitem_click;
            _rightclickMenu.Items.Add(_menuItem);
        }

        private void variableList_mousedown(object sender, MouseEventArgs args)
        {
            // Any button other than the right one is ignored.
            if (args.Button != MouseButton.Right)
                return;
            
                _rightclickMenu.Show(Cursor.Position);
        }
        private void menuitem_click(object sender, EventArgs args)
        {
            AddQuanityDialog reactionParameterDialog = new AddQuanityDialog(3, this,_dialog);
            reactionParameterDialog.ShowDialog();
        }

        public void AddandSetNewVariable(string iCurrentValue)
        {
            PopulateLists();
            IList<int> selections = new List<int>();
            // After the list is rebuilt, the given variable is selected if it now appears;
            // otherwise an empty index list is passed.
            if (_variableList.Items.Contains(iCurrentValue))
                selections.Add(_variableList.Items.IndexOf(iCurrentValue));
            _variableList.SelectIndices(selections);
        }
        public void variableList_SelectionChanged(object sender, ListBoxSelectionChangedEventArgs args)
        {
            if (_variableList.SelectedItems.Count > 0)
            {
                var selectedvariable = _variableList.SelectedItems[0].Text;
                // The label becomes "Value" plus the unit text for the chosen variable. Clearing
                // the selection leaves the last unit in place.
                _idToLabel["Value"].Text = "Value" + ICUtility.getUnitFromVariable(selectedvariable);
            }
        }
        private void PopulateLists()
        {
            // Clearing first lets this run again from AddandSetNewVariable without duplicating
            // entries.
            _variableList.Items.Clear();
            _variableList.Items.Add("Pressure");
            List<string> list = _dialog.GetInitializationPropertyString(0);
            // List.Remove drops only the first "Gauge Pressure" from the owner's list. "Pressure"
            // was already added as the first entry.
            list.Remove("Gauge Pressure");
            for (int i = 0; i < list.Count; i++)
            {
                _variableList.Items.Add(list[i]);
            }
            var list2 = ICUtility.getExtraVariableList("Patch");
            for (int i = 0; i < list2.Count; i++)
            {
                _variableList.Items.Add(list2[i]);
            }

        }
        private void PupulatezoneList()
        {
            // Cleared first so repeat calls do not duplicate zones.
            _zoneList.Items.Clear();
            List<string> zoneList = new List<string>();
            zoneList = ICUtility.GetNSList(2, null);
            for (int i = 0; i < zoneList.Count; i++)
            {
                _zoneList.Items.Add(zoneList[i]);
            }

        }
        private void patch_Click(object sender, EventArgs args)
        {
            string str = "";
            // Each zone is followed by a comma. Zones A and B, variable Pressure and value 5 give
            // "zones=A,B,;quantity=Pressure,;Value=5;".
            str = str + "zones" + "=";
            foreach (ListBoxItem zoneBox in _zoneList.SelectedItems)
            {
                // Runs before the new string is added, so only older patches lose this zone. The
                // new patch keeps it.
                CheckAndEditPrevousPatchZone(zoneBox.Text);
                str += zoneBox.Text;
                str = str + ",";
            }
            str = str + ";";
            str = str + "quantity" + "=";
            foreach (ListBoxItem variableBox in _variableList.SelectedItems)
            {
                str = str + variableBox.Text;
                str = str + ",";
            }
            str = str + ";";
            str = str + "Value" + "=" + _idToText["Value"].Text + ";";
            
            _patchList.Add(str);
            // With no zone selected the new string has "zones=;", an empty zones value, so it is
            // removed here at once.
            deletcPatchWithEmptyZone();
            PopulateListBox(_patchdisplayList,_patchList);
        }

        /// <summary>
        /// Does nothing when no variable is selected, because item 0 of the variable selection is read.
        /// </summary>
        private void CheckAndEditPrevousPatchZone(string iZoneName)
        {
            if (_variableList.SelectedItems.Count <= 0)
                return;
            // The single-select variable list gives at most one name, compared below against each
            // patch's quantity field.
            var variableName = _variableList.SelectedItems[0].Text;
            for (int i = 0; i < _patchList.Count; i++)
            {
                var zoneData = _patchList[i];
                // "zones=A,;quantity=Pressure,;Value=5;" splits into four parts. The last part is
                // empty and is skipped by the length check.
                var zoneDataSplits = zoneData.Split(';');
                var quntry = "";
                for(int j = 0; j < zoneDataSplits.Length; j++)
                {
                    var zonedataSplit = zoneDataSplits[j];
                    var abc=zonedataSplit.Split('=');
                    if (abc.Length >= 2)
                    {
                        // Both spellings of the key are accepted when the field is read.
                        if (abc[0] == "qaunity" || abc[0] == "quantity")
                        {
                            quntry = abc[1];
                        }
                    }
                }
                // Strips the trailing comma that patch_Click writes, turning "Pressure," into
                // "Pressure" so it can equal the selected name.
                quntry = quntry.Replace(",", "");
                // IndexOf is a plain substring test, so the zone name may match inside another
                // zone name or the value. The zones field is then rebuilt without entries that
                // equal the name exactly.
                if (_patchList[i].IndexOf(iZoneName) >= 0 && quntry == variableName)
                    _patchList[i] = RemoveZoneFromPatch(_patchList[i], iZoneName);
            }
        }

        private static string RemoveZoneFromPatch(string iPatch, string iZoneName)
        {
            var parts = iPatch.Split(';');
            for (int j = 0; j < parts.Length; j++)
            {
                if (parts[j].StartsWith("zones="))
                {
                    // Substring(6) skips "zones=". For "A,B," with zone A, the split gives A, B
                    // and an empty string, and only "B," is kept.
                    var zones = parts[j].Substring(6).Split(',');
                    var kept = "";
                    foreach (var zone in zones)
                    {
                        if (zone != "" && zone != iZoneName)
                            kept += zone + ",";
                    }
                    // If every zone was removed this becomes "zones=", which
                    // deletcPatchWithEmptyZone later drops.
                    parts[j] = "zones=" + kept;
                }
            }
            // The trailing empty part from the final ';' is joined back, so the string keeps its
            // ending semicolon.
            return string.Join(";", parts);
        }

        private void deletcPatchWithEmptyZone()
        {
            List<string> deletedList = new List<string>();
            for (int i = 0; i < _patchList.Count; i++)
            {
                var zoneData = _patchList[i];
                var zoneDataSplits = zoneData.Split(';');
                // Stays empty when the patch has no zones field at all, so such patches are
                // deleted too.
                var zone = "";
                for (int j = 0; j < zoneDataSplits.Length; j++)
                {
                    var zonedataSplit = zoneDataSplits[j];
                    var abc = zonedataSplit.Split('=');
                    if(abc.Length>=2)
                    {
                        if (abc[0] == "zones")
                        {
                            zone = abc[1];
                        }
                    }
                }
                if(zone=="")
                {
                    deletedList.Add(_patchList[i]);
                }
            }
            // Removal happens after the scan so the indexed loop above is not disturbed. Duplicate
            // empty patches are each collected, so every copy goes.
            for(int k = 0; k < deletedList.Count; k++)
            {
                _patchList.Remove(deletedList[k]);
            }
        }

        public void PopulateListBox(ListBox iBox,List<string> iData)
        {
            // The box is rebuilt wholly, so its items match iData in order.
            iBox.Items.Clear();
            for(int i = 0; i < iData.Count; i++)
            {
                iBox.Items.Add(iData[i]);
            }
        }
    }
    
}
