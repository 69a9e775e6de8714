// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>Whether the cell's parameters changed since it was last brought up to date (the project marks it modified).</summary>
    [Query("IsParameterOutOfDate", Namespace = "Schematic")]
    public partial class IsParameterOutOfDateQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> IsOutOfDate;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(IsOutOfDate, context.Project.IsModified(Container));
        }

        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new IsParameterOutOfDateQuery { Container = Container, IsOutOfDate = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.IsOutOfDate.Get();
        }
    }
}
