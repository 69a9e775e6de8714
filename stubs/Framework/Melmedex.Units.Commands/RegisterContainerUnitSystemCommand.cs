// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Units.Commands
{
    /// <summary>Sets the unit system a container works in.</summary>
    [Command("RegisterContainerUnitSystem", Namespace = "Units")]
    public partial class RegisterContainerUnitSystemCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string UnitSystemName;

        public void Execute(IFullContext context)
        {
            DataObjectContainer units = ContainerUnitSystem.Units(context.Project);
            ContainerUnitSystem existing = units.GetDataObjectsByType<ContainerUnitSystem>().FirstOrDefault(u => Container.Equals(u.Owner));
            if (existing != null) existing.UnitSystemName = UnitSystemName;
            else new ContainerUnitSystem(Container, UnitSystemName, units);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string UnitSystemName)
        {
            context.InvokeAsync(new RegisterContainerUnitSystemCommand { Container = Container, UnitSystemName = UnitSystemName }).Wait();
        }
    }
}
