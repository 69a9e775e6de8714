// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        private static readonly Dictionary<string, double> seconds = new Dictionary<string, double> { { "s", 1 }, { "min", 60 }, { "h", 3600 } };

        /// <summary>The value in another unit; the stand-in converts time units (s, min, h).</summary>
        public double GetConvertedValue(string unit)
        {
            if (string.IsNullOrEmpty(Unit) || Unit == unit) return Value;
            if (seconds.ContainsKey(Unit) && seconds.ContainsKey(unit)) return Value * seconds[Unit] / seconds[unit];
            throw new ArgumentException("Cannot convert " + this + " to " + unit + ".");
        }
    }
}
