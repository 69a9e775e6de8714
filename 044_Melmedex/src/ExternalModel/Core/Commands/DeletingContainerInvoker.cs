#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeletingContainerInvoker
    {
        public static string Name = "DeletingContainer";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            DeletingContainerInvoker obj = new DeletingContainerInvoker();
            obj.SetContainer(Container);
            
            return context.InvokeAsync(DeletingContainerInvoker.Name, obj._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            DeletingContainerInvoker obj = new DeletingContainerInvoker();
            obj.SetContainer(Container);
            
            context.InvokeAsync(DeletingContainerInvoker.Name, obj._args).Wait();
        }
        
        public static DeletingContainerInvoker Create()
        {
            return new DeletingContainerInvoker();
        }
        
        public DeletingContainerInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(DeletingContainerInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(DeletingContainerInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
