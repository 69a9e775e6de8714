namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
        
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportInvoker
    {
        public static string Name = "Import";
        
        public ImportInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new ImportInvoker();
            invoker.SetContainer(Container);
            return ((IQueryContext)context).InvokeAsync(ImportInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new ImportInvoker();
            invoker.SetContainer(Container);
            ((IQueryContext)context).InvokeAsync(ImportInvoker.Name, invoker._args).Wait();
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ImportInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(ImportInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static ImportInvoker Create()
        {
            return new ImportInvoker();
        }
    }
}
