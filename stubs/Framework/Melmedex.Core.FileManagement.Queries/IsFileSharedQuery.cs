// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>True when the file is associated with more than one container (or with another than the one given).</summary>
    [Query("IsFileShared", Namespace = "Files")]
    public partial class IsFileSharedQuery : IQuery
    {
        [Parameter]
        public DataReference File;

        [Parameter(IsOptional = true)]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> IsShared;

        public void Execute(IQueryContext context)
        {
            var containers = ((FileReference)context.Project.GetDataObject(File)).Containers;
            Output.SetIfNotNull(IsShared, containers.Count > 1 || (Container != null && containers.Exists(c => !c.Equals(Container))));
        }

        public static bool InvokeAndWait(IQueryContext context, DataReference File, DataContainerReference Container)
        {
            var query = new IsFileSharedQuery { File = File, Container = Container, IsShared = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.IsShared.Get();
        }
    }
}
