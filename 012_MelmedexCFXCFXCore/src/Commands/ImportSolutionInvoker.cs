namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportSolutionInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string FilePath)
        {
            var invoker = new ImportSolutionInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
        
            return context.InvokeAsync(Name, invoker._args);
        }        
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string FilePath)
        {
            var invoker = new ImportSolutionInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
        
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ImportSolutionInvoker Create() { return new ImportSolutionInvoker(); }
        
        public ImportSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
        
            return this;
        }

        public ImportSolutionInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
        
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
        public static string Name = "ImportSolution";
    }
}
