/*
 * A dropdown list tool whose items are set as a whole list or appended by AddItem, with selection
 * tracked by index and an OpenUpward flag.
 */
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents
{
    public interface IToolList: ITool
    {
		int Width { get; set; }
		string PlaceHolder { get; set; }
        List<string> Items { get; set; }

		int SelectedIndex { get; set; }
        void AddItem(string label);

        bool OpenUpward { get; set; }

        event EventHandler<ListItemSelectedEventArgs> OnSelect;
    }
}
