// Stand-in of the host framework (see README): plain working replacement, written from its callers (018).
namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        /// <summary>Zero without a unit.</summary>
        public Quantity() : this(0.0) { }

        /// <summary>The value in the user's unit of that quantity.</summary>
        public Quantity ConvertToUserUnit(string quantityName)
        {
            return ConvertUnit(UnitsManager.GetUserUnitForQuantity(quantityName));
        }
    }
}
