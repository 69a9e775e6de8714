using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ACT.WorkBenchData.Schematic.Data
{
    // The invocation helper of the query, written the way the generated ones of the other
    // queries are.
    public partial class GetBackgroundTaskStatusQuery
    {
        public static void InvokeAndWait(IQueryContext context, string AddinTaskInfoKey, DataReference Task, Output<bool> IsComplete)
        {
            context.InvokeAsync(new GetBackgroundTaskStatusQuery { AddinTaskInfoKey = AddinTaskInfoKey, Task = Task, IsComplete = IsComplete }).Wait();
        }
    }
}
