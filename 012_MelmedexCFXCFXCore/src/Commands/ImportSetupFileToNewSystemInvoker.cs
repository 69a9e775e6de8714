namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportSetupFileToNewSystemInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string FilePath)
        {
            var invoker = new ImportSetupFileToNewSystemInvoker();
        
            invoker.SetFilePath(FilePath);
        
            return context.InvokeAsync(Name, invoker._args);
        }        
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string FilePath)
        {
            var invoker = new ImportSetupFileToNewSystemInvoker();
        
            invoker.SetFilePath(FilePath);
        
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ImportSetupFileToNewSystemInvoker Create() { return new ImportSetupFileToNewSystemInvoker(); }
        
        public ImportSetupFileToNewSystemInvoker SetFilePath(string FilePath)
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
        public static string Name = "ImportSetupFileToNewSystem";
    }
}
