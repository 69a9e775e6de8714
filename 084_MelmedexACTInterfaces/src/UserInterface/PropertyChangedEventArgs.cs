using System;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Arguments of a property changed in a properties or tabular data component.
    /// </summary>
    public class PropertyChangedEventArgs : EventArgs
    {
        public object NewValue { get; set; }
    }
}
