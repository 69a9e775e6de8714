using System;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Arguments of a button click: the name of the button and the mouse position.
    /// </summary>
    public class ButtonClickedEventArgs : EventArgs
    {
        public string ButtonName { get; set; }

        public int MouseX { get; set; }

        public int MouseY { get; set; }
    }
}
