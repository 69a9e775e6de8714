// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        /// <summary>The quantity rounded to a number of decimals, in the same unit.</summary>
        public Quantity Round(int decimals, MidpointRounding mode)
        {
            return new Quantity(Math.Round(Value, Math.Min(decimals, 15), mode), Unit);
        }
    }
}
