// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        /// <summary>The same quantity in another unit of the named quantity.</summary>
        public Quantity ConvertUnit(string unit, string quantityName)
        {
            return new Quantity(string.IsNullOrEmpty(Unit) || string.IsNullOrEmpty(unit) ? Value : UnitsManager.ConvertUnit(Value, Unit, unit, quantityName), unit);
        }
    }
}
