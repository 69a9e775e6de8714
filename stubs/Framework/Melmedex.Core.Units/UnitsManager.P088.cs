// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;

namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        /// <summary>The unit the user sees a quantity in: its SI unit (the stand-in has no user unit system); empty for an unknown quantity.</summary>
        public static string GetUserUnitForQuantity(string quantityName)
        {
            UnitDef unit = _units.FirstOrDefault(u => u.Quantity == quantityName && u.Factor == 1 && u.Offset == 0);
            return unit == null ? string.Empty : unit.Name;
        }
    }
}
