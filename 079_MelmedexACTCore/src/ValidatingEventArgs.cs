/*
 * Event data pairing a property with a value to be validated.
 */
using System;

namespace Melmedex.ACT.Core
{
    public class ValidatingEventArgs : EventArgs
    {
        public ValidatingEventArgs(LightProperty prop, Object value)
        {
            Property = prop;
            Value = value;
            // Each check starts valid with an empty state message. Handlers may clear IsValid and
            // add text through StateMessage.AddMessage.
            StateMessage = new PropertyStateMessage("");

            IsValid = true;
        }

        public LightProperty Property { get; private set; }

        public Object Value { get; private set; }

        public PropertyStateMessage StateMessage { get; private set; }

        public Boolean IsValid { get; set; }
    }
}
