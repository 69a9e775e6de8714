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
    [Query("GetComponentsForContainer", Namespace = "Schematic")]
    public partial class GetComponentsForContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public bool IncludeShared;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ReadOnlyCollection<DataReference>> Components;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Components, Schematic.ComponentsOf(context.Project, Container).Select(c => c.GetDataReference()).ToList().AsReadOnly());
        }

        public static ReadOnlyCollection<DataReference> InvokeAndWait(IQueryContext context, DataContainerReference Container, bool IncludeShared)
        {
            GetComponentsForContainerQuery query = new GetComponentsForContainerQuery();
            query.Container = Container;
            query.IncludeShared = IncludeShared;
            query.Components = new Output<ReadOnlyCollection<DataReference>>();
            context.InvokeAsync(query).Wait();
            return query.Components.Get();
        }
    }
}
