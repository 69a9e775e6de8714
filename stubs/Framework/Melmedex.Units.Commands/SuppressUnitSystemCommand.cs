// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Units;

namespace Melmedex.Units.Commands
{
    /// <summary>Hides a unit system from the user's choices.</summary>
    [Command("SuppressUnitSystem", Namespace = "Units")]
    public partial class SuppressUnitSystemCommand : ICommand
    {
        [Parameter]
        public string UnitSystem;

        public void Execute(IFullContext context)
        {
            UnitsManager.SuppressUnitSystem(UnitSystem);
        }

        public static void InvokeAndWait(IProtectedContext context, string UnitSystem)
        {
            context.InvokeAsync(new SuppressUnitSystemCommand { UnitSystem = UnitSystem }).Wait();
        }
    }
}
