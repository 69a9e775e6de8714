namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SuppressPhysicsErrorsInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new SuppressPhysicsErrorsInvoker();
        
            invoker.SetContainer(Container);
        
            return context.InvokeAsync(Name, invoker._args);
        }        
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new SuppressPhysicsErrorsInvoker();
        
            invoker.SetContainer(Container);
        
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static SuppressPhysicsErrorsInvoker Create() { return new SuppressPhysicsErrorsInvoker(); }
        
        public SuppressPhysicsErrorsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
        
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
        public static string Name = "SuppressPhysicsErrors";
    }
}
