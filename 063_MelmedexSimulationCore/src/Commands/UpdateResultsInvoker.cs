using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.Core.Units;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateResultsInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "UpdateResults";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object RemainingDownstreamContainers, object UpdateOptions)
        {
            UpdateResultsInvoker invoker = new UpdateResultsInvoker();
            invoker.SetContainer(Container);
            invoker.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            invoker.SetUpdateOptions(UpdateOptions);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object RemainingDownstreamContainers, object UpdateOptions)
        {
            UpdateResultsInvoker invoker = new UpdateResultsInvoker();
            invoker.SetContainer(Container);
            invoker.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            invoker.SetUpdateOptions(UpdateOptions);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static UpdateResultsInvoker Create()
        {
            return new UpdateResultsInvoker();
        }
                
        public UpdateResultsInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public UpdateResultsInvoker SetRemainingDownstreamContainers(object RemainingDownstreamContainers)
        {
            _args["RemainingDownstreamContainers"] = RemainingDownstreamContainers;
            return this;
        }
        
        public UpdateResultsInvoker SetUpdateOptions(object UpdateOptions)
        {
            _args["UpdateOptions"] = UpdateOptions;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
