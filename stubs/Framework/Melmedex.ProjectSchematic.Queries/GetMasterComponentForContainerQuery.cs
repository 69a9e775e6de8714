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
    [Query("GetMasterComponentForContainer", Namespace = "Schematic")]
    public partial class GetMasterComponentForContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> Component;

        public void Execute(IQueryContext context)
        {
            ComponentEntity master = Schematic.ComponentsOf(context.Project, Container).FirstOrDefault();
            Output.SetIfNotNull(Component, master == null ? null : master.GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetMasterComponentForContainerQuery query = new GetMasterComponentForContainerQuery();
            query.Container = Container;
            query.Component = new Output<DataReference>();
            context.InvokeAsync(query).Wait();
            return query.Component.Get();
        }
    }
}
