// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The upstream containers of a cell that were modified since they were last refreshed, also by data type.</summary>
    [Query("GetModifiedUpstreamContainers", Namespace = "Schematic")]
    public partial class GetModifiedUpstreamContainersQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public Output<SourceContainerDictionary> ModifiedSources;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ReadOnlyCollection<DataContainerReference>> ModifiedContainers;

        public void Execute(IQueryContext context)
        {
            SourceContainerDictionary modified = new SourceContainerDictionary();
            foreach (KeyValuePair<string, List<DataContainerReference>> pair in GetSourcesForContainerQuery.InvokeAndWait(context, Container))
            {
                List<DataContainerReference> changed = pair.Value.Where(c => context.Project.IsModified(c) || context.Project.OutputsGeneratedSinceRefresh(c, Container)).ToList();
                if (changed.Count > 0) modified[pair.Key] = changed;
            }
            Output.SetIfNotNull(ModifiedSources, modified);
            Output.SetIfNotNull(ModifiedContainers, modified.Values.SelectMany(v => v).Distinct().ToList().AsReadOnly());
        }

        public static ReadOnlyCollection<DataContainerReference> InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<SourceContainerDictionary> ModifiedSources)
        {
            GetModifiedUpstreamContainersQuery query = new GetModifiedUpstreamContainersQuery();
            query.Container = Container;
            query.ModifiedSources = ModifiedSources;
            query.ModifiedContainers = new Output<ReadOnlyCollection<DataContainerReference>>();
            context.InvokeAsync(query).Wait();
            return query.ModifiedContainers.Get();
        }
    }
}
