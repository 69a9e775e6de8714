using System;

namespace Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents
{
    /// <summary>
    /// Arguments of a toolbar toggle button clicked: its new state.
    /// </summary>
    public class ToggleButtonClickedEventArgs : EventArgs
    {
        public bool Checked { get; set; }
    }
}
