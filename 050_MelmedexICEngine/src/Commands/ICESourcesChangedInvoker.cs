using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESourcesChangedInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICESourcesChanged";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> SourceContainers)
        {
            var invoker = new ICESourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(Name, invoker._args); 
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> SourceContainers)
        {
            var invoker = new ICESourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            context.InvokeAsync(Name, invoker._args).Wait(); 
        }
        public static ICESourcesChangedInvoker Create()
        {
            return new ICESourcesChangedInvoker();			
        }
        public ICESourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public ICESourcesChangedInvoker SetSourceContainers(Dictionary<string, List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>> SourceContainers)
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
