namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetComponentUpstreamTrackerInvoker
    {
        public static string Name = "GetComponentUpstreamTracker";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetComponentUpstreamTrackerInvoker()
        {
        }

        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetComponentUpstreamTrackerInvoker invoker = new GetComponentUpstreamTrackerInvoker();
            invoker.SetContainer(Container);
            Output<DataReference> upstreamTracker = new Output<DataReference>();
            invoker.SetUpstreamTracker(upstreamTracker);
            context.InvokeAsync(Name, invoker._args);
            return upstreamTracker;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetComponentUpstreamTrackerInvoker invoker = new GetComponentUpstreamTrackerInvoker();
            invoker.SetContainer(Container);
            Output<DataReference> upstreamTracker = new Output<DataReference>();
            invoker.SetUpstreamTracker(upstreamTracker);
            context.InvokeAsync(Name, invoker._args).Wait();
            return upstreamTracker.Get();
        }

        public static GetComponentUpstreamTrackerInvoker Create()
        {
            return new GetComponentUpstreamTrackerInvoker();
        }

        public GetComponentUpstreamTrackerInvoker SetContainer(DataContainerReference Container)
        {
            ((Dictionary<string, object>)_args)["Container"] = Container;
            return this;
        }

        public GetComponentUpstreamTrackerInvoker SetUpstreamTracker(Output<DataReference> UpstreamTracker)
        {
            ((Dictionary<string, object>)_args)["UpstreamTracker"] = UpstreamTracker;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
