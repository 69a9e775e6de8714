// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Units;

namespace Melmedex.Units.Commands
{
    /// <summary>Sets the unit a unit system gives a quantity.</summary>
    [Command("SetQuantityUnitForUnitSystem", Namespace = "Units")]
    public partial class SetQuantityUnitForUnitSystemCommand : ICommand
    {
        [Parameter]
        public string UnitSystem;

        [Parameter]
        public string Quantity;

        [Parameter]
        public string Unit;

        public void Execute(IFullContext context)
        {
            UnitsManager.SetQuantityUnitForUnitSystem(UnitSystem, Quantity, Unit);
        }

        public static void InvokeAndWait(IProtectedContext context, string UnitSystem, string Quantity, string Unit)
        {
            context.InvokeAsync(new SetQuantityUnitForUnitSystemCommand { UnitSystem = UnitSystem, Quantity = Quantity, Unit = Unit }).Wait();
        }
    }
}
