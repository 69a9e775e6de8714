// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class UIHelpers
    {
        /// <summary>Whether the container has already taken the data of any of its upstream containers.</summary>
        public static bool IsUpstreamDataPreviouslyConsumed(IQueryContext context, DataContainerReference container)
        {
            return GetSourcesForContainerQuery.InvokeAndWait(context, container).Values
                .SelectMany(sources => sources).Any(source => context.Project.HasTakenOutputsOf(container, source));
        }
    }
}
