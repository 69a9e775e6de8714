/*
 * Event data reporting a property and whether it validated; handlers can still change IsValid.
 */
using System;

namespace Melmedex.ACT.Core
{
    public class ValidatedEventArgs : EventArgs
    {
        public LightProperty Property { get; private set; }

        public Boolean IsValid { get; set; }

        public ValidatedEventArgs(LightProperty prop, Boolean isValid)
        {
            Property = prop;
            IsValid = isValid;
        }
    }
}
