// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Units.Queries;

namespace Melmedex.Units.Commands
{
    /// <summary>Sets the unit system of a container.</summary>
    public static partial class RegisterContainerUnitSystemCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference container, string unitSystemName)
        {
            ContainerUnitSystem.Of(context.Project, container).UnitSystemName = unitSystemName;
        }
    }
}
