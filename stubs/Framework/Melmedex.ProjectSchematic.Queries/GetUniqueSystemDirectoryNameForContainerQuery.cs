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
    [Query("GetUniqueSystemDirectoryNameForContainer", Namespace = "Schematic")]
    public partial class GetUniqueSystemDirectoryNameForContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<string> DirectoryName;

        public void Execute(IQueryContext context)
        {
            // A cell outside any system gets a directory of its own, named after its container.
            SystemEntity system = Schematic.SystemOf(context.Project, Container);
            Output.SetIfNotNull(DirectoryName, system != null ? system.DirectoryName : Container.Name.Replace('#', '-'));
        }

        public static string InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetUniqueSystemDirectoryNameForContainerQuery query = new GetUniqueSystemDirectoryNameForContainerQuery();
            query.Container = Container;
            query.DirectoryName = new Output<string>();
            context.InvokeAsync(query).Wait();
            return query.DirectoryName.Get();
        }
    }
}
