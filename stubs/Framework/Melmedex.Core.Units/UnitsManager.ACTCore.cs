// Stand-in of the host framework's units service (see README): the factor and offset that turn a
// value of one unit into the other (to = from * factor + offset).
namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        public static void GetConversionFactors(string fromUnit, string toUnit, out double factor, out double offset)
        {
            offset = ConvertUnit(0, fromUnit, toUnit, null);
            factor = ConvertUnit(1, fromUnit, toUnit, null) - offset;
        }
    }
}
