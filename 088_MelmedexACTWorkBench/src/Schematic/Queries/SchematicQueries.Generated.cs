/*
 * Runs schematic queries synchronously in the session's query context. Each helper sets the
 * query's input, gives it a fresh Output, waits for it and returns what the query wrote.
 * DataSourcesChangedCommand uses GetComponentUpstreamTrackerQuery this way to find the tracker
 * whose Connections and UpstreamTypes it rewrites. A second namespace block adds a one-argument
 * overload for GetActiveTaskDirectoryQuery.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    // The invocation helpers of the schematic queries, written the way the generated ones of the
    // other queries are: they run in the session's context and give the query's output.

    public partial class GetComponentUpstreamTrackerQuery
    {
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            // DataSourcesChangedCommand reads the returned tracker's Container at once, so that
            // caller expects a non-null result here.
            var query = new GetComponentUpstreamTrackerQuery { Container = Container, UpstreamTracker = new Output<DataReference>() };
            CurrentContext.AsQueryContext.InvokeAsync(query).Wait();
            return query.UpstreamTracker.Get();
        }
    }

    public partial class GetInputDataQuery
    {
        public static Dictionary<string, List<object>> InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetInputDataQuery { Container = Container, Data = new Output<Dictionary<string, List<object>>>() };
            CurrentContext.AsQueryContext.InvokeAsync(query).Wait();
            return query.Data.Value;
        }
    }

    public partial class GetOutputDataQuery
    {
        public static Dictionary<string, List<object>> InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetOutputDataQuery { Container = Container, Data = new Output<Dictionary<string, List<object>>>() };
            CurrentContext.AsQueryContext.InvokeAsync(query).Wait();
            return query.Data.Value;
        }
    }

    public partial class GetSourceTasksQuery
    {
        /// <summary>
        /// Task and the returned list are typed object, so callers receive the source tasks in
        /// whatever form the query stores them, with no conversion here.
        /// </summary>
        public static List<object> InvokeAndWait(object Task)
        {
            var query = new GetSourceTasksQuery { Task = Task, Sources = new Output<List<object>>() };
            CurrentContext.AsQueryContext.InvokeAsync(query).Wait();
            return query.Sources.Get();
        }
    }

    public partial class GetTargetTasksQuery
    {
        public static List<object> InvokeAndWait(object Task)
        {
            var query = new GetTargetTasksQuery { Task = Task, Targets = new Output<List<object>>() };
            CurrentContext.AsQueryContext.InvokeAsync(query).Wait();
            return query.Targets.Get();
        }
    }
}

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    public partial class GetActiveTaskDirectoryQuery
    {
        /// <summary>The task's directory in the session's context (of no sub-directory).</summary>
        public static string InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // Delegates to the three-argument overload and passes the session's query context, the
            // same default that the other helpers here use.
            return InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, Container, null);
        }
    }
}
