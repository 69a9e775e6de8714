// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Units
{
    public partial class Quantity : IComparable
    {
        /// <summary>Compares with another quantity (in this one's unit).</summary>
        int IComparable.CompareTo(object obj)
        {
            return CompareTo((Quantity)obj);
        }

        /// <summary>A quantity given as text ("1 [m]"), as a spec's bounds hold it.</summary>
        public static explicit operator Quantity(string text)
        {
            return text == null ? null : new Quantity(text);
        }

        /// <summary>The value and unit as text, the value written for the format provider given.</summary>
        public string ToString(IFormatProvider provider)
        {
            return Value.ToString(provider) + (string.IsNullOrEmpty(Unit) ? string.Empty : " [" + Unit + "]");
        }
    }
}
