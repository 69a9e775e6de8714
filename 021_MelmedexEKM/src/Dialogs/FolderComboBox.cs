using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Combo box holding the most recent folders, newest first, at most MaxItems long.
    /// </summary>
    public class FolderComboBox : ComboBox
    {
        public const int MaxItems = 8;

        //<summary>
        //Get the text items in the combo box
        //</summary>
        public List<String> Items { get; private set; }

        //<summary>
        //Create a FolderComboBox
        //</summary>
        public FolderComboBox() 
        {
            Items = new List<String>();
        }

        //<summary>
        //Add to the item list and select the item
        //Remove an item if more than MaxItems
        //</summary>
        //<param name="item">Add an item as the first item in the list</param>
        public void AddItem(string item)
        {
            if (string.IsNullOrEmpty(item)) // ingore empty items
            {
                return;
            }

            // A duplicate is not moved to the top; it is only shown as the current text.
            if (!Items.Contains(item))
            {
                // save to internal list
                Items.Insert(0, item);

                // add to the combo box
                InsertItem(0, item);

                // remove an item if already more than max number of items
                if (Items.Count > MaxItems)
                {
                    // Items and the combo list are trimmed together, so they must always hold the
                    // same entries in the same order.
                    Items.RemoveAt(Items.Count - 1);
                    DeleteItemAt(Count - 1);
                }
            }

            // display the item
            Text = item;
        }
    }
}
