using System;

namespace Melmedex.ACT.Interfaces.UserObject
{
    /// <summary>
    /// Arguments of a property value changed: the value before and after.
    /// </summary>
    public class SimPropertyValueChangedEventArgs : EventArgs
    {
        public object OldValue { get; set; }

        public object NewValue { get; set; }
    }
}
