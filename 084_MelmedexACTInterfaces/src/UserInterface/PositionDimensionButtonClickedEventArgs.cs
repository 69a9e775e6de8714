using System;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Arguments of a button click that also carry the button's position and size on the page.
    /// </summary>
    public class PositionDimensionButtonClickedEventArgs : ButtonClickedEventArgs
    {
        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
