/*
 * Parses and rewrites delimited name=value property strings such as "a=1;b=2" through
 * Dictionary<string,string>, and builds UI controls with preset sizes and locale formatting. The
 * string editors first parse the list with createPropertyDictionaryFromString to confirm the
 * property exists and read its current value, then edit the raw string entry by entry so that
 * other entries and separators keep their order. GetPopertyStringFrmDictionary serializes a
 * dictionary back into the same format. The class has no fields, so any instance behaves the same
 * and calls need no particular order.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Units;
using Melmedex.Core.Locale;

using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;


namespace Melmedex.ICEngine.GUI
{
    public class UtilityClass
    {
        public UtilityClass()
        {

        }

        /// <summary>
        /// Reads the list stored under key in iProperties; the dictionary indexer throws
        /// KeyNotFoundException if key is absent. Each entry splits on '=' and only its first two
        /// parts are kept, so "a=b=c" maps a to b; entries without '=' are skipped, and a repeated
        /// name keeps its last value.
        /// </summary>
        public void createPropertyDictionary(string key, Dictionary<string, string> iProperties, ref Dictionary<string, string> oProperties)
        {
            string properties = iProperties[key];
            if(properties == "")
                return;
            // Clearing comes after the empty check, so an empty list leaves oProperties with its
            // earlier contents.
            oProperties.Clear();
            foreach (string property in properties.Split(';'))
            {
                string [] l = property.Split('=');
                if (l.Length >= 2)
                    oProperties[l[0]] = l[1];
            }
            return;
        }

        /// <summary>
        /// Returns -1 and changes nothing when iNewKey is already held by a different key.
        /// Otherwise it drops iOldKey if present and stores iDescription under iNewKey, returning
        /// 1; renaming a key to itself just overwrites its description, and a missing old key
        /// simply adds the new one.
        /// </summary>
        public int renameDictionaryKey(string iOldKey, string iNewKey, string iDescription, ref Dictionary<string, string> oDictionary)
        {
            if(oDictionary.ContainsKey(iNewKey) && iOldKey != iNewKey)
                return -1;
            if(oDictionary.ContainsKey(iOldKey))
                oDictionary.Remove(iOldKey);
            oDictionary[iNewKey] = iDescription;
            return 1;
        }

        /// <summary>
        /// Same parsing as createPropertyDictionary, but on a raw string with configurable
        /// separators; e.g. "x=1;;y=2=3" gives x=1 and y=2, and the empty middle entry is skipped.
        /// </summary>
        public void createPropertyDictionaryFromString(string iProperties, ref Dictionary<string, string> oProperties, char delimiter = ';', char namvalsplit = '=')
        {
            string properties = iProperties;
            if (properties == "")
                return;
            oProperties.Clear();
            foreach (string property in properties.Split(delimiter))
            {
                string [] l = property.Split(namvalsplit);
                if (l.Length >= 2)
                    oProperties[l[0]] = l[1];
            }
            return;
        }

        /// <summary>
        /// Yields "" both when the property is absent and when the list is empty, so callers cannot
        /// tell a missing property from an empty value.
        /// </summary>
        public void GetPropertyValueFromPropertyDictionary(string iPropertyList, string iProperty, ref string oValue)
        {
            oValue = "";
            Dictionary<string, string> lProps = new Dictionary<string, string>();

            createPropertyDictionaryFromString(iPropertyList, ref lProps);
            if (lProps.ContainsKey(iProperty))
                oValue = lProps[iProperty];
            return;
        }

        /// <summary>
        /// Every pair is prefixed with the delimiter, so {a:1, b:2} gives ";a=1;b=2" and an empty
        /// dictionary gives "". The leading empty entry is harmless to the parsers above because it
        /// has fewer than two parts. Pair order follows the dictionary's enumeration.
        /// </summary>
        public string GetPopertyStringFrmDictionary(Dictionary<string, string> iProperties, char delimiter = ';', char namvalsplit = '=')
        {
            string oPropertyList = "";

            foreach(string l in iProperties.Keys)
                oPropertyList += delimiter + l + namvalsplit + iProperties[l];
            return oPropertyList;
        }

        /// <summary>
        /// Returns the input unchanged when the property is not found. Example: ";a=1;b=2" with a
        /// set to 9 splits into "", "a=1", "b=2" and rejoins as ";a=9;b=2".
        /// </summary>
        public string ChangeValueinNameValueString(string iPropertyList, string lProperty, string lNewVal, char delimiter = ';', char namvalsplit = '=')
        {
            string lList = iPropertyList;
            Dictionary<string, string> oPropertyList = new Dictionary<string, string>();
            createPropertyDictionaryFromString(iPropertyList, ref oPropertyList, delimiter, namvalsplit);
            if (!oPropertyList.ContainsKey(lProperty))
                return lList;
            // Only entries whose own name and value are "name=oldvalue" are rewritten; text inside
            // a longer key or value is left alone.
            string val = lProperty + namvalsplit + oPropertyList[lProperty];
            string newval = lProperty + namvalsplit + lNewVal;
            // The StartsWith test also catches entries with extra '=' parts: "a=1=x" becomes
            // "a=9=x", because the text after the old pair is kept by the Substring.
            string[] lParts = lList.Split(delimiter);
            for (int i = 0; i < lParts.Length; i++)
                if (lParts[i] == val || lParts[i].StartsWith(val + namvalsplit, StringComparison.Ordinal))
                    lParts[i] = newval + lParts[i].Substring(val.Length);
            // Rejoining with the same delimiter keeps empty entries, so leading and doubled
            // separators survive the edit.
            lList = string.Join(delimiter.ToString(), lParts);
            return lList;
        }

        /// <summary>
        /// Returns the input unchanged when the property is not found, which includes an empty
        /// list.
        /// </summary>
        public string DeletePropertyinNameValueString(string iPropertyList, string lProperty, char delimiter = ';', char namvalsplit = '=')
        {
            string lList = iPropertyList;
            Dictionary<string, string> oPropertyList = new Dictionary<string, string>();
            createPropertyDictionaryFromString(iPropertyList, ref oPropertyList, delimiter, namvalsplit);
            if (!oPropertyList.ContainsKey(lProperty))
                return lList;
            // The match is a whole entry whose own name and value form the "name=value" pair; a
            // pair repeated as its own entry is also removed.
            string val = lProperty + namvalsplit + oPropertyList[lProperty];
            // The separator goes with the pair; e.g. ";a=1;b=2" minus a gives ";b=2".
            List<string> lParts = new List<string>(lList.Split(delimiter));
            // Entries with extra '=' parts after the pair, such as "a=1=x", are removed as well.
            lParts.RemoveAll(p => p == val || p.StartsWith(val + namvalsplit, StringComparison.Ordinal));
            lList = string.Join(delimiter.ToString(), lParts.ToArray());
            // Replace makes a single pass over non-overlapping matches, so ";;" becomes ";" but
            // ";;;" becomes ";;".
            string ldelimdelim = delimiter + "" + delimiter;
            string  ldelim = delimiter + "";
            // Collapses a doubled delimiter into one.
            lList = lList.Replace(ldelimdelim, ldelim);
            return lList;
        }

        /// <summary>
        /// Sets the first column as Percent 50 and the second as Absolute 50, with a single
        /// AutoSize row, ready for a label beside a combo.
        /// </summary>
        public TableLayoutPanel GetLabelComboLayout()
        {
            TableLayoutPanel lLayout = new TableLayoutPanel();
            lLayout.Columns.Add(TableLayoutSizeType.Percent, 50);
            lLayout.Columns.Add(TableLayoutSizeType.Absolute, 50);
            lLayout.Rows.Add(TableLayoutSizeType.AutoSize, 100);
            return lLayout;
        }

        public MenuItem GetMenuItem(string lMsg)
        {
            MenuItem lMI = new MenuItem(lMsg);
            return lMI;

        }
        /// <summary>
        /// The unit and display text both come from the variable string through ICUtility; they are
        /// concatenated before Message.Format, so the unit is formatted as part of one message.
        /// </summary>
        public Label GetLabel(string lMsg)
        {
            string unit = ICUtility.getUnitFromVariable(lMsg);
            string msg = ICUtility.getDisplayString(lMsg);
            Label lLabel = new Label((Melmedex.Core.Locale.Message.Format(msg + unit)));
            lLabel.Alignment = Alignment.Left;
            return lLabel;
        }
        /// <summary>
        /// Same as GetLabel, but the display and unit strings come from ForteSetup.
        /// </summary>
        public Label GetLabelForte(string lMsg)
        {
            string unit = ForteSetup.GetUnitString(lMsg);
            string msg = ForteSetup.GetDisplayString(lMsg);
            Label lLabel = new Label((Melmedex.Core.Locale.Message.Format(msg + unit)));
            lLabel.Alignment = Alignment.Left;
            return lLabel;
        }

        public CheckBox GetCheckBox()
        {
            CheckBox lCheckBox = new CheckBox();
            lCheckBox.CheckState = CheckState.Unchecked;
            return lCheckBox;
        }

        /// <summary>
        /// An iTypeFlag of 0 gives an ICEComboBox and any other value gives a ProfileCombotBox.
        /// Each entry goes through Message.Format; the first item is selected only when the list is
        /// non-empty, and the size is bounded between 80x20 and 160x25.
        /// </summary>
        public ICEComboBox GetCombo(List<string> listComboEntities, int iTypeFlag = 0)
        {
            ICEComboBox  lICCombo;

            if (iTypeFlag == 0)
            {
                lICCombo = new ICEComboBox();
            }
            else
            {
                lICCombo = new ProfileCombotBox();
            }
            
            for (int i = 0; i < listComboEntities.Count; i++)
            {
                lICCombo.AddItem(Melmedex.Core.Locale.Message.Format(listComboEntities[i]));
            }
            if (lICCombo.Count > 0)
            {
                lICCombo.SelectedIndex = 0;
            }

            Size MaxSize = new Size();
            Size MinSize = new Size();

            MaxSize.Height = 25;
            MaxSize.Width = 160;
            MinSize.Height = 20;
            MinSize.Width = 80;
            lICCombo.MaximumSize = MaxSize;
            lICCombo.MinimumSize = MinSize;
            return lICCombo;
        }

        /// <summary>
        /// Returns null when the two lists differ in length, so callers must check the result. Only
        /// the first list goes through Message.Format; the matching display entry is passed to
        /// AddItem unchanged.
        /// </summary>
        public ICEComboBox GetCombo(List<string> listComboEntities, List<string> listComboEntitiesDisplay, int iTypeFlag = 0)
        {
            ICEComboBox lICCombo = null;
            if (listComboEntities.Count != listComboEntitiesDisplay.Count)
            {
                return lICCombo;
            }
            if (iTypeFlag == 0)
            {
                lICCombo = new ICEComboBox();
            }
            else
            {
                lICCombo = new ProfileCombotBox();
            }

            for (int i = 0; i < listComboEntities.Count; i++)
            {
                lICCombo.AddItem(Melmedex.Core.Locale.Message.Format(listComboEntities[i]), listComboEntitiesDisplay[i]);
            }
            if (lICCombo.Count > 0)
            {
                lICCombo.SelectedIndex = 0;
            }

            Size MaxSize = new Size();
            Size MinSize = new Size();

            MaxSize.Height = 25;
            MaxSize.Width = 160;
            MinSize.Height = 20;
            MinSize.Width = 80;
            lICCombo.MaximumSize = MaxSize;
            lICCombo.MinimumSize = MinSize;
            return lICCombo;
        }

        /// <summary>
        /// Unlike labels and buttons, the initial text is not passed through Message.Format. When
        /// iNumeric is true a NumericTextBox is created; size limits match the combos.
        /// </summary>
        public TextBox GetTextBox(string lMsg, bool iNumeric = false)
        {
            TextBox lTextBox;
            if (iNumeric)
                lTextBox = new NumericTextBox();
            else
                lTextBox = new Melmedex.UI.Toolkit.TextBox();
            

            lTextBox.Text = lMsg;
            Size MaxSize = new Size();
            Size MinSize = new Size();

            MaxSize.Height = 25;
            MaxSize.Width = 160;
            MinSize.Height = 20;
            MinSize.Width = 80;
            lTextBox.MaximumSize = MaxSize;
            lTextBox.MinimumSize = MinSize;
            return lTextBox;
        }

        /// <summary>
        /// The caption is formatted, and the size is bounded between 90x27 and 100x30.
        /// </summary>
        public Button GetButton(string lMsg)
        {
            Button lButton = new Button(Melmedex.Core.Locale.Message.Format(lMsg));
            Size MaxSize = new Size();
            Size MinSize = new Size();

            MaxSize.Height = 30;
            MaxSize.Width = 100;
            MinSize.Height = 27;
            MinSize.Width = 90;
            lButton.MaximumSize = MaxSize;
            lButton.MinimumSize = MinSize;
            return lButton;
        }

        /// <summary>
        /// Uses the header returned by Columns.Add to set alignment and width after the formatted
        /// text is added.
        /// </summary>
        public void AddListViewColumnHeader(ListView list,string text, HorizontalAlignment alignment, int width)
        {
            ListViewColumnHeader colheader = list.Columns.Add(Melmedex.Core.Locale.Message.Format(text));
            colheader.TextAlign = alignment;
            colheader.Width = width;
        }

        public RadioButton GetRadioButton(bool Value)
        {
            RadioButton  rButton = new RadioButton();
            rButton.IsChecked = Value;
            return rButton;
        }


    }
}
