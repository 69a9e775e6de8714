/*
 * Event data naming the clicked button, set once by the constructor.
 */
using System;

namespace Melmedex.ACT.Core
{
    public class PropertyButtonClickedEventArgs : EventArgs
    {
        public String ButtonName { get; private set; }

        public PropertyButtonClickedEventArgs(String buttonName)
        {
            ButtonName = buttonName;
        }
    }
}
