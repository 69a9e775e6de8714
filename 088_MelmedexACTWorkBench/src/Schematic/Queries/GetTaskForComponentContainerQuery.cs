/*
 * Passes its Container input and Task output straight on to GetTaskForContainerQuery, which runs
 * in the same query context.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    [Obsolete]
    [Query("GetTaskForComponentContainer", Namespace="ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Script)]
    public class GetTaskForComponentContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference  Container = default(DataContainerReference);
        [Parameter(IsReturnValue=true)]
        public Output<object>  Task;

        public void Execute(IQueryContext context)
        {
            // The inner query receives the same Output object, so its result lands directly in
            // this query's Task.
            GetTaskForContainerQuery query = new GetTaskForContainerQuery()
            {
                Container=Container,
                Task=Task
            };
            query.Execute(context);
        }
    }
}
