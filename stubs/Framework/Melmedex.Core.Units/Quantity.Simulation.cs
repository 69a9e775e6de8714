// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        /// <summary>Reads a quantity ("2.5 [mm]"); false where the text is none.</summary>
        public static bool TryParse(string text, out Quantity quantity)
        {
            try
            {
                quantity = Parse(text);
                return true;
            }
            catch (Exception)
            {
                quantity = null;
                return false;
            }
        }
    }
}
