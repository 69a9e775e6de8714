namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
        
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupSourcesChangedInvoker
    {
        public static string Name = "SetupSourcesChanged";
        
        public SetupSourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public SetupSourcesChangedInvoker SetSourceContainers(System.Object SourceContainers)
        {
            _args["SourceContainers"] = SourceContainers;
            return this;
        }
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object SourceContainers)
        {
            var invoker = new SetupSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return ((IQueryContext)context).InvokeAsync(SetupSourcesChangedInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object SourceContainers)
        {
            var invoker = new SetupSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            ((IQueryContext)context).InvokeAsync(SetupSourcesChangedInvoker.Name, invoker._args).Wait();
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(SetupSourcesChangedInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(SetupSourcesChangedInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static SetupSourcesChangedInvoker Create()
        {
            return new SetupSourcesChangedInvoker();
        }
    }
}
