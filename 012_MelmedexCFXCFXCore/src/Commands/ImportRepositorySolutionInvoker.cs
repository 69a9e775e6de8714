namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportRepositorySolutionInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference File)
        {
            var invoker = new ImportRepositorySolutionInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetFile(File);
        
            return context.InvokeAsync(Name, invoker._args);
        }        
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference File)
        {
            var invoker = new ImportRepositorySolutionInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetFile(File);
        
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ImportRepositorySolutionInvoker Create() { return new ImportRepositorySolutionInvoker(); }
        
        public ImportRepositorySolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
        
            return this;
        }

        public ImportRepositorySolutionInvoker SetFile(Melmedex.Core.DataModel.DataReference File)
        {
            _args["File"] = File;
        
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
        public static string Name = "ImportRepositorySolution";
    }
}
