using Melmedex.Core.Commands;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.AUTODYN.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetSetupSourcesChangedInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object SourceContainers)
        {
            SetSetupSourcesChangedInvoker invoker = new SetSetupSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object SourceContainers)
        {
            SetSetupSourcesChangedInvoker invoker = new SetSetupSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static SetSetupSourcesChangedInvoker Create()
        {
            return new SetSetupSourcesChangedInvoker();
        }
        public SetSetupSourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public SetSetupSourcesChangedInvoker SetSourceContainers(object SourceContainers)
        {
            _args["SourceContainers"] = SourceContainers;
            return this;
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = "SetSetupSourcesChanged";
    }
}
