// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>The system a container belongs to, by its id in the schematic.</summary>
    public partial class CurrentSystemNameProvider : ICurrentSystemNameProvider
    {
        public string GetCurrentSystemName(DataContainerReference container)
        {
            return ProjectHierarchyHelper.GetSystemIdForContainer(CurrentContext.AsQueryContext, container);
        }
    }
}
