using System;

namespace Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents
{
    /// <summary>
    /// Arguments of an entry checked or unchecked in a toolbar check list.
    /// </summary>
    public class ListItemCheckChangedEventArgs : EventArgs
    {
        public int Index { get; set; }

        public bool Checked { get; set; }
    }
}
