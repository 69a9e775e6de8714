// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>The name of the system a container belongs to.</summary>
    public interface ICurrentSystemNameProvider
    {
        string GetCurrentSystemName(DataContainerReference container);
    }
}
