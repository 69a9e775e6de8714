namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
        
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExitInvoker
    {
        public static string Name = "Exit";
        
        public ExitInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public ExitInvoker SetOption(System.Object Option)
        {
            _args["Option"] = Option;
            return this;
        }
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object Option)
        {
            var invoker = new ExitInvoker();
            invoker.SetContainer(Container);
            invoker.SetOption(Option);
            return ((IQueryContext)context).InvokeAsync(ExitInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object Option)
        {
            var invoker = new ExitInvoker();
            invoker.SetContainer(Container);
            invoker.SetOption(Option);
            ((IQueryContext)context).InvokeAsync(ExitInvoker.Name, invoker._args).Wait();
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(ExitInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(ExitInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static ExitInvoker Create()
        {
            return new ExitInvoker();
        }
    }
}
