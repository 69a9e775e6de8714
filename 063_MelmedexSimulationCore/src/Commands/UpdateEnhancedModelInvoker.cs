using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.Core.Units;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateEnhancedModelInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "UpdateEnhancedModel";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object RemainingDownstreamContainers)
        {
            UpdateEnhancedModelInvoker invoker = new UpdateEnhancedModelInvoker();
            invoker.SetContainer(Container);
            invoker.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object RemainingDownstreamContainers)
        {
            UpdateEnhancedModelInvoker invoker = new UpdateEnhancedModelInvoker();
            invoker.SetContainer(Container);
            invoker.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static UpdateEnhancedModelInvoker Create()
        {
            return new UpdateEnhancedModelInvoker();
        }
                
        public UpdateEnhancedModelInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public UpdateEnhancedModelInvoker SetRemainingDownstreamContainers(object RemainingDownstreamContainers)
        {
            _args["RemainingDownstreamContainers"] = RemainingDownstreamContainers;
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
