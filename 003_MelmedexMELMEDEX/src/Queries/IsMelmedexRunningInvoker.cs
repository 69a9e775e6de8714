#pragma warning disable 1591

using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MELMEDEX.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsMelmedexRunningInvoker
    {
        public static Output<bool> InvokeAsync(IQueryContext context,
            DataContainerReference Container)
        {
            IsMelmedexRunningInvoker invoker = new IsMelmedexRunningInvoker();
            invoker.SetContainer(Container);
            Output<bool> IsRunning = new Output<bool>();
            invoker.SetIsRunning(IsRunning);
            context.InvokeAsync(Name, invoker._args);
            return IsRunning;
        }

        public static bool InvokeAndWait(IQueryContext context,
            DataContainerReference Container)
        {
            IsMelmedexRunningInvoker invoker = new IsMelmedexRunningInvoker();
            invoker.SetContainer(Container);
            Output<bool> IsRunning = new Output<bool>();
            invoker.SetIsRunning(IsRunning);
            context.InvokeAsync(Name, invoker._args).Wait();
            return IsRunning.Get();
        }

        public static IsMelmedexRunningInvoker Create()
        {
            return new IsMelmedexRunningInvoker();
        }

        public IsMelmedexRunningInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public IsMelmedexRunningInvoker SetIsRunning(Output<bool> IsRunning)
        {
            _args["IsRunning"] = IsRunning;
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

        ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "IsMelmedexRunning";
	}
}

#pragma warning restore 1591
