using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.Core.Units;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolutionSourcesChangedInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "SolutionSourcesChanged";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object SourceContainers)
        {
            SolutionSourcesChangedInvoker invoker = new SolutionSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object SourceContainers)
        {
            SolutionSourcesChangedInvoker invoker = new SolutionSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SolutionSourcesChangedInvoker Create()
        {
            return new SolutionSourcesChangedInvoker();
        }
                
        public SolutionSourcesChangedInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public SolutionSourcesChangedInvoker SetSourceContainers(object SourceContainers)
        {
            _args["SourceContainers"] = SourceContainers;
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
