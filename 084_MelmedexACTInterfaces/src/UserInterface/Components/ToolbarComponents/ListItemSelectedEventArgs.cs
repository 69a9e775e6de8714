using System;

namespace Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents
{
    /// <summary>
    /// Arguments of an entry selected in a toolbar list.
    /// </summary>
    public class ListItemSelectedEventArgs : EventArgs
    {
        public int Index { get; set; }
    }
}
