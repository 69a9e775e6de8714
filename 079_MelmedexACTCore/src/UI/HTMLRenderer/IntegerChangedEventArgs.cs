using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Event argument representing the value of an integer input data, mainly used for slider event.
    /// </summary>
    public class IntegerChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Value
        /// </summary>
        public int Value { get; private set; }

        /// <summary>
        /// Constructor of the object.
        /// </summary>
        /// <param name="newValue">Value.</param>
        public IntegerChangedEventArgs(int newValue)
        {
            // The value is fixed at construction; handlers receive a read-only snapshot of the new
            // integer.
            Value = newValue;
        }     
    }
}
