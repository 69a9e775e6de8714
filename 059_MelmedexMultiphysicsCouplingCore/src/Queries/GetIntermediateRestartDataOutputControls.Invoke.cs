/*
 * Runs the query that gets the intermediate restart data output controls for a container, blocks
 * until it finishes, and returns the data reference it produced.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    public partial class GetIntermediateRestartDataOutputControls
    {
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            // The query gets a new, empty output holder to write its result into.
            var query = new GetIntermediateRestartDataOutputControls { Container = Container, IntermediateResultFilesOutputControls = new Output<DataReference>() };
            // Wait blocks until the query completes, so the output is read only after the query
            // has run.
            context.InvokeAsync(query).Wait();
            return query.IntermediateResultFilesOutputControls.Get();
        }
    }
}
