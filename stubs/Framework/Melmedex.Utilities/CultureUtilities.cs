// Stand-in of the host framework (see README): written from part 017's calls.
using System.Globalization;

namespace Melmedex.Utilities
{
    public static class CultureUtilities
    {
        /// <summary>The decimal separator of the invariant culture, or of the user's culture.</summary>
        public static string GetDecimalSeparator(bool invariant)
        {
            return (invariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture).NumberFormat.NumberDecimalSeparator;
        }
    }
}
