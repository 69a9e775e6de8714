/*
 * Event data pairing a property and a value with a visibility flag. IsVisible starts from the
 * constructor argument, and handlers may change it.
 */
using System;

namespace Melmedex.ACT.Core
{
    public class VisibleEventArgs : EventArgs
    {
        public LightProperty Property { get; private set; }

        public object Value { get; private set; }

        public Boolean IsVisible { get; set; }

        public VisibleEventArgs(LightProperty prop, Object value, Boolean visible)
        {
            Property = prop;
            Value = value;
            IsVisible = visible;
        }
    }
}
