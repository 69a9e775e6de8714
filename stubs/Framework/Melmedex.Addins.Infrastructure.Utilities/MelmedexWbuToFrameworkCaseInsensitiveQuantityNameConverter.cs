// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>Turns a quantity name an external editor wrote into the framework's spelling of it, ignoring case.</summary>
    public partial class MelmedexWbuToFrameworkCaseInsensitiveQuantityNameConverter
    {
        /// <summary>The framework's quantity names.</summary>
        public static readonly List<string> FrameworkQuantities = new List<string> { "Length", "Mass", "Time", "Angle", "Area", "Volume", "Force", "Moment", "Pressure", "Velocity", "Acceleration", "Frequency", "Density" };

        public string GetFrameworkQuantity(string quantityName)
        {
            return FrameworkQuantities.FirstOrDefault(q => string.Equals(q, quantityName, StringComparison.OrdinalIgnoreCase)) ?? quantityName;
        }
    }
}
