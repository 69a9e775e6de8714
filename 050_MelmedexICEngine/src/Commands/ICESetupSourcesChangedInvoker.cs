using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESetupSourcesChangedInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICESetupSourcesChanged";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> SourceContainers)
        {
            var invoker = new ICESetupSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(Name, invoker._args); 
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> SourceContainers)
        {
            var invoker = new ICESetupSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            context.InvokeAsync(Name, invoker._args).Wait(); 
        }
        public static ICESetupSourcesChangedInvoker Create()
        {
            return new ICESetupSourcesChangedInvoker();			
        }
        public ICESetupSourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public ICESetupSourcesChangedInvoker SetSourceContainers(Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> SourceContainers)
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
