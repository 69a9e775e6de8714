#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResetSetupInvoker
    {
        public static string Name = "ResetSetup";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            ResetSetupInvoker obj = new ResetSetupInvoker();
            obj.SetContainer(Container);
            
            return context.InvokeAsync(ResetSetupInvoker.Name, obj._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ResetSetupInvoker obj = new ResetSetupInvoker();
            obj.SetContainer(Container);
            
            context.InvokeAsync(ResetSetupInvoker.Name, obj._args).Wait();
        }
        
        public static ResetSetupInvoker Create()
        {
            return new ResetSetupInvoker();
        }
        
        public ResetSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(ResetSetupInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(ResetSetupInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
