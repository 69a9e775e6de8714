// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Units;

namespace Melmedex.Units.Commands
{
    /// <summary>Adds a unit system to the project's.</summary>
    [Command("CreateUnitSystem", Namespace = "Units")]
    public partial class CreateUnitSystemCommand : ICommand
    {
        [Parameter]
        public string Name;

        public void Execute(IFullContext context)
        {
            UnitsManager.AddUnitSystem(Name);
        }

        public static void InvokeAndWait(IProtectedContext context, string Name)
        {
            context.InvokeAsync(new CreateUnitSystemCommand { Name = Name }).Wait();
        }
    }
}
