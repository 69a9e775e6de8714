// Stand-in of the host framework (see README): scaling a quantity, written from its callers (097).
namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        /// <summary>A quantity from a value the host hands as an object (a number or its text).</summary>
        public Quantity(object value, string unit)
            : this(System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture), unit)
        {
        }

        public static Quantity operator *(double factor, Quantity quantity)
        {
            return new Quantity(factor * quantity.Value, quantity.Unit);
        }

        public static Quantity operator *(Quantity quantity, double factor)
        {
            return factor * quantity;
        }
    }
}
