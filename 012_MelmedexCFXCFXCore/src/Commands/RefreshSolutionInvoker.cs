namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshSolutionInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object RepositoryFilesToRefresh)
        {
            var invoker = new RefreshSolutionInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
        
            return context.InvokeAsync(Name, invoker._args);
        }        
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object RepositoryFilesToRefresh)
        {
            var invoker = new RefreshSolutionInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
        
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static RefreshSolutionInvoker Create() { return new RefreshSolutionInvoker(); }
        
        public RefreshSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
        
            return this;
        }

        public RefreshSolutionInvoker SetRepositoryFilesToRefresh(object RepositoryFilesToRefresh)
        {
            _args["RepositoryFilesToRefresh"] = RepositoryFilesToRefresh;
        
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "RefreshSolution";
    }
}
