#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AboutToResetInvoker
    {
        public static string Name = "AboutToReset";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            AboutToResetInvoker obj = new AboutToResetInvoker();
            obj.SetContainer(Container);
            
            return context.InvokeAsync(AboutToResetInvoker.Name, obj._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            AboutToResetInvoker obj = new AboutToResetInvoker();
            obj.SetContainer(Container);
            
            context.InvokeAsync(AboutToResetInvoker.Name, obj._args).Wait();
        }
        
        public static AboutToResetInvoker Create()
        {
            return new AboutToResetInvoker();
        }
        
        public AboutToResetInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(AboutToResetInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(AboutToResetInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
