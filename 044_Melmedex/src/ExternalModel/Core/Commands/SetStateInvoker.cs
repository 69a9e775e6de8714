#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetStateInvoker
    {
        public static string Name = "SetState";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            SetStateInvoker obj = new SetStateInvoker();
            obj.SetContainer(Container);
            
            return context.InvokeAsync(SetStateInvoker.Name, obj._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            SetStateInvoker obj = new SetStateInvoker();
            obj.SetContainer(Container);
            
            context.InvokeAsync(SetStateInvoker.Name, obj._args).Wait();
        }
        
        public static SetStateInvoker Create()
        {
            return new SetStateInvoker();
        }
        
        public SetStateInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(SetStateInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SetStateInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
