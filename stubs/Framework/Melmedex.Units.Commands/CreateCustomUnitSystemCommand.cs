// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.Units;

namespace Melmedex.Units.Commands
{
    /// <summary>Adds a unit system that starts as a copy of a base one.</summary>
    [Command("CreateCustomUnitSystem", Namespace = "Units")]
    public partial class CreateCustomUnitSystemCommand : ICommand
    {
        [Parameter]
        public string Name;

        [Parameter]
        public string Description;

        [Parameter]
        public string BaseUnitSystem;

        public void Execute(IFullContext context)
        {
            UnitsManager.AddUnitSystem(Name, BaseUnitSystem);
        }

        public static void InvokeAndWait(IProtectedContext context, string Name, string Description, string BaseUnitSystem)
        {
            context.InvokeAsync(new CreateCustomUnitSystemCommand { Name = Name, Description = Description, BaseUnitSystem = BaseUnitSystem }).Wait();
        }
    }
}
