/*
 * Parses strings of the form "name=value;name=value" into dictionaries, and builds toolkit
 * controls with fixed minimum and maximum sizes. It also defines ICEComboBox, a combo box that
 * mirrors its items in a private list so it can select an entry by its text.
 * GetPropertyValueFromPropertyDictionary builds on createPropertyDictionaryFromString, and
 * GetCombo fills an ICEComboBox through its mirroring AddItem.
 */
using Melmedex.UI.Toolkit;

namespace Melmedex.Meshing.GUI
{
    using System.Collections.Generic;
    using System;
    using Drawing = Melmedex.UI.Toolkit.Drawing;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;

    internal class UtilityClass
    {
        public UtilityClass()
        {
        }
        #region Utility Function
        /// <summary>
        /// Looks up iProperties[key] with the indexer, so a missing key throws. An empty value
        /// returns before clearing, leaving oProperties as it was. Otherwise the dictionary is
        /// cleared and refilled from the parsed pairs.
        /// </summary>
        public void createPropertyDictionary(string key, Dictionary<string, string> iProperties, ref Dictionary<string, string> oProperties)
        {
            //get properties against keys...                       
            string propertyValue = iProperties[key];
            if (propertyValue == "") return;

            oProperties.Clear();            

            //split individual name value pairs with the valid delimiter...
            foreach (string sPair in propertyValue.Split(new char[] { ';' }))
            {
                //add name value pair to dictionary...
                string[] pair = sPair.Split(new char[] { '=' });
                // A piece without "=" is skipped, and only the text before the second "=" is kept.
                // For example, "a=1;b;c=2=3" gives a→1 and c→2. A repeated name keeps its last
                // value.
                if (pair.Length >= 2)
                    oProperties[pair[0]] = pair[1];
            }
        }

        /// <summary>
        /// Returns -1 and changes nothing when iNewKey already exists under a different old key.
        /// Otherwise it removes iOldKey if present, sets iNewKey to iDescription and returns 1.
        /// When the keys are equal, the call only replaces the description.
        /// </summary>
        public int renameDictionaryKey(string iOldKey, string iNewKey, string iDescription, ref Dictionary<string, string> oDictionary)
        {
            //rename the dictionary key...
            if (oDictionary.ContainsKey(iNewKey) && (iOldKey != iNewKey)) return -1;
            if (oDictionary.ContainsKey(iOldKey)) oDictionary.Remove(iOldKey);
            oDictionary[iNewKey] = iDescription;

            //if success..
            return 1;
        }

        /// <summary>
        /// Works like createPropertyDictionary but parses the given string with a chosen delimiter.
        /// An empty string likewise returns without clearing oProperties.
        /// </summary>
        public void createPropertyDictionaryFromString(string iProperties, ref Dictionary<string, string> oProperties, char delimiter = ';')
        {
            //get string value...
            string propertyValue = iProperties;
            if (propertyValue == "") return;

            //clear the dictionary...
            oProperties.Clear();

            //split properties w.r.t. the delimiter...
            foreach (string sPair in propertyValue.Split(delimiter))
            {
                //split name-value pair...
                string[] pair = sPair.Split(new char[] { '=' });

                //if valid pair...
                if (pair.Length >= 2)
                    oProperties[pair[0]] = pair[1];
            }
        }

        /// <summary>
        /// oValue is reset to "" first, so a missing property or an empty list yields "". A fresh
        /// dictionary is parsed on every call, so no earlier entries can leak into the lookup.
        /// </summary>
        public void GetPropertyValueFromPropertyDictionary(string iPropertyList, string iProperty, ref string oValue)
        {
            //initialize the output value...            
            oValue = "";

            //create a list of name-value pairs...
            Dictionary<string, string> PropertyDictionary = new Dictionary<string, string>();
            createPropertyDictionaryFromString(iPropertyList, ref PropertyDictionary, ';');

            //get value against the key...
            if (PropertyDictionary.ContainsKey(iProperty))
                oValue = PropertyDictionary[iProperty];
        }
        #endregion

        #region UI Creation Utilities
        /// <summary>
        /// Two columns, a 50 absolute and a 50 relative, plus one auto-sized row, suitable for a
        /// label beside a combo box.
        /// </summary>
        public TableLayoutPanel GetLabelComboLayout()
        {
            TableLayoutPanel cLabelComboLayout = new TableLayoutPanel();
            cLabelComboLayout.Columns.Add(TableLayoutSizeType.Absolute, 50);
            cLabelComboLayout.Columns.Add(TableLayoutSizeType.Relative, 50);
            cLabelComboLayout.Rows.Add(TableLayoutSizeType.Auto, 100.0f);

            return cLabelComboLayout;
        }
        public MenuItem GetMenuItem(string lMsg)
        {
            MenuItem cMenuTemp = new MenuItem(lMsg);

            return cMenuTemp;
        }

        public Label GetLabel(string lMsg)
        {
            Label lbl = new Label(lMsg);
            lbl.Alignment = Alignment.MiddleLeft;

            return lbl;
        }

        /// <summary>
        /// Items go through ICEComboBox.AddItem so its mirror list stays aligned with the displayed
        /// items. The first item is preselected when the list is non-empty.
        /// </summary>
        public ICEComboBox GetCombo(List<string> listComboEntities)
        {
            ICEComboBox ComboType = new ICEComboBox();
            int count;
            for (count = 0; count < listComboEntities.Count; count++)
            {
                ComboType.AddItem(listComboEntities[count]);
            }

            if (ComboType.Count > 0)
                ComboType.SelectedIndex = 0;

            Drawing.Size maxSize = new Drawing.Size();

            Drawing.Size minSize = new Drawing.Size();

            // The combo box is bounded between 80×20 and 160×25. GetTextBox and GetCheckBox use
            // the same bounds.
            maxSize.Height = 25;
            maxSize.Width = 160;

            minSize.Height = 20;
            minSize.Width = 80;
            ComboType.MaximumSize = maxSize;
            ComboType.MinimumSize = minSize;

            return ComboType;
        }

        /// <summary>
        /// Applies the same 80×20 to 160×25 size bounds as GetCombo to either text box kind.
        /// </summary>
        public TextBox GetTextBox(string lMsg, bool iNumeric = false)
        {
            // A NumericTextBox is created only when iNumeric is set.
            TextBox textBox = iNumeric ? new NumericTextBox() : new TextBox();
            textBox.Text = lMsg;

            Drawing.Size maxSize = new Drawing.Size();

            Drawing.Size minSize = new Drawing.Size();

            maxSize.Height = 25;
            maxSize.Width = 160;

            minSize.Height = 20;
            minSize.Width = 80;
            textBox.MaximumSize = maxSize;
            textBox.MinimumSize = minSize;

            return textBox;
        }

        /// <summary>
        /// Buttons use their own bounds, from 90×27 up to 100×30.
        /// </summary>
        public Melmedex.UI.Toolkit.Button GetButton(string lMsg)
        {
            Melmedex.UI.Toolkit.Button lbl = new Melmedex.UI.Toolkit.Button(lMsg);

            Drawing.Size maxSize = new Drawing.Size();

            Drawing.Size minSize = new Drawing.Size();

            maxSize.Height = 30;
            maxSize.Width = 100;

            minSize.Height = 27;
            minSize.Width = 90;
            lbl.MaximumSize = maxSize;
            lbl.MinimumSize = minSize;

            return lbl;

        }
        /// <summary>
        /// Adds the header at the end of the list's columns and sets its alignment and width.
        /// </summary>
        public void AddListViewColumnHeader(ListView list, string text, HorizontalAlignment alignment, int width)
        {
            ListViewColumnHeader column = list.Columns.Add(text);
            column.TextAlign = alignment;
            column.Width = width;
        }
        public RadioButton GetRadioButton(bool Value)
        {
            RadioButton radioButton = new RadioButton();
            radioButton.IsChecked = Value;
            return radioButton;
        }
        /// <summary>
        /// Returns an unchecked box with the shared 80×20 to 160×25 bounds.
        /// </summary>
        public CheckBox GetCheckBox()
        {
            CheckBox checkBox = new CheckBox();
            checkBox.CheckState = CheckState.Unchecked;
            Drawing.Size maxSize = new Drawing.Size();

            Drawing.Size minSize = new Drawing.Size();

            maxSize.Height = 25;
            maxSize.Width = 160;

            minSize.Height = 20;
            minSize.Width = 80;
            checkBox.MaximumSize = maxSize;
            checkBox.MinimumSize = minSize;
            return checkBox;
        }

        #endregion

    }

    /// <summary>
    /// lItemList mirrors the base combo box's items at the same indices. Each add, insert, delete
    /// and clear method here updates both, which is what lets setItem map text to an index.
    /// </summary>
    public class ICEComboBox : ComboBox
    {
        List<string> lItemList;
        public ICEComboBox()
            : base()
        {
            lItemList = new List<string>();
        }

        public void AddItem(string item)
        {
            lItemList.Add(item);
            base.AddItem(item);
        }

        public void InsertItem(int index, string item)
        {
            lItemList.Insert(index, item);
            base.InsertItem(index, item);
        }

        public void DeleteItemAt(int index)
        {
            lItemList.RemoveAt(index);
            base.DeleteItemAt(index);
        }
        public void Clear()
        {
            lItemList.Clear();
            base.Clear();
        }


        /// <summary>
        /// Selects the last item whose text equals lValue. When nothing matches, index stays 0 and
        /// the first item is selected. For example, with items ["a","b","a"], setItem("a") selects
        /// 2 and setItem("z") selects 0.
        /// </summary>
        public void setItem(string lValue)
        {
            int index = 0;
            for (int i = 0; i < lItemList.Count; i++)
            {
                if (lValue == lItemList[i])
                    index = i;

            }
            // The check fails only when the list is empty, in which case the selection is left
            // unchanged.
            if (lItemList.Count >= index + 1)
                base.SelectedIndex = index;
        }



    }
}
