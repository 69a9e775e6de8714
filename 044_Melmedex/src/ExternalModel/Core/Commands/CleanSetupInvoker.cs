#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CleanSetupInvoker
    {
        public static string Name = "CleanSetup";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            CleanSetupInvoker obj = new CleanSetupInvoker();
            obj.SetContainer(Container);
            
            return context.InvokeAsync(CleanSetupInvoker.Name, obj._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            CleanSetupInvoker obj = new CleanSetupInvoker();
            obj.SetContainer(Container);
            
            context.InvokeAsync(CleanSetupInvoker.Name, obj._args).Wait();
        }
        
        public static CleanSetupInvoker Create()
        {
            return new CleanSetupInvoker();
        }
        
        public CleanSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(CleanSetupInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(CleanSetupInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
