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
    [Query("GetSystemForComponent", Namespace = "Schematic")]
    public partial class GetSystemForComponentQuery : IQuery
    {
        [Parameter]
        public DataReference Component;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> System;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(System, context.Project.Bind<ComponentEntity>(Component).System);
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataReference Component)
        {
            GetSystemForComponentQuery query = new GetSystemForComponentQuery();
            query.Component = Component;
            query.System = new Output<DataReference>();
            context.InvokeAsync(query).Wait();
            return query.System.Get();
        }
    }
}
