// Stand-in of the host framework (see README): written from the EngineeringData chart generators.
using Melmedex.Core.Units;

namespace Melmedex.UI
{
    public static partial class OptionsHelper
    {
        /// <summary>Whether values are shown in the project's unit system (else in the units they were entered in).</summary>
        public static bool UseProjectUnit { get; set; }

        /// <summary>A quantity as shown to the user: its value and unit.</summary>
        public static string GetDisplayString(Quantity quantity)
        {
            return GetDisplayString(quantity.Value) + (string.IsNullOrEmpty(quantity.Unit) ? "" : " " + quantity.Unit);
        }
    }
}
