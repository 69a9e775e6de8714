// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>Whether only a parameter value of the container waits to be refreshed.</summary>
    public delegate bool ParameterValueRefreshPendingCallback(IProtectedContext context, DataContainerReference container);
}
