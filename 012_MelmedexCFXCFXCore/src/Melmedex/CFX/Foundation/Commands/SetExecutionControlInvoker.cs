namespace Melmedex.CFX.Foundation.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetExecutionControlInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string CCL)
        {
            var invoker = new SetExecutionControlInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetCCL(CCL);
        
            return context.InvokeAsync(Name, invoker._args);
        }        
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string CCL)
        {
            var invoker = new SetExecutionControlInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetCCL(CCL);
        
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static SetExecutionControlInvoker Create() { return new SetExecutionControlInvoker(); }
        
        public SetExecutionControlInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
        
            return this;
        }

        public SetExecutionControlInvoker SetCCL(string CCL)
        {
            _args["CCL"] = CCL;
        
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
        public static string Name = "SetExecutionControl";
    }

}
