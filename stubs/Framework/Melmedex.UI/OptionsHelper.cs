// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
using System.Globalization;

namespace Melmedex.UI
{
    public static partial class OptionsHelper
    {
        /// <summary>A number as the GUI shows it.</summary>
        public static string GetDisplayString(double value) { return value.ToString("G6", CultureInfo.CurrentCulture); }

        public static string GetDisplayString(int value) { return value.ToString(CultureInfo.CurrentCulture); }
    }
}
