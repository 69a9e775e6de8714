// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetSourcesForContainer", Namespace = "Schematic")]
    public partial class GetSourcesForContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<SourceContainerDictionary> Sources;

        public void Execute(IQueryContext context)
        {
            SourceContainerDictionary sources = new SourceContainerDictionary();
            foreach (ComponentEntity component in Schematic.ComponentsOf(context.Project, Container))
                foreach (KeyValuePair<string, List<DataContainerReference>> pair in component.Sources)
                    sources[pair.Key] = new List<DataContainerReference>(pair.Value);
            Output.SetIfNotNull(Sources, sources);
        }

        public static SourceContainerDictionary InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetSourcesForContainerQuery query = new GetSourcesForContainerQuery();
            query.Container = Container;
            query.Sources = new Output<SourceContainerDictionary>();
            context.InvokeAsync(query).Wait();
            return query.Sources.Get();
        }
    }
}
