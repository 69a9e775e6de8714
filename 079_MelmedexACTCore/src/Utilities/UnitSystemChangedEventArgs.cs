/*
 * Carries the name of a unit system as the payload of an event.
 */
using System;

namespace Melmedex.ACT.Core.Utilities
{
    public class UnitSystemChangedEventArgs : EventArgs
    {
        public string UnitSystem { get; set; }

        public UnitSystemChangedEventArgs(string unitSystem)
        {
            UnitSystem = unitSystem;
        }
    }
}
