namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
        
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditInvoker
    {
        public static string Name = "Edit";
        
        public EditInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public EditInvoker SetInteractive(System.Boolean Interactive)
        {
            _args["Interactive"] = Interactive;
            return this;
        }
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Boolean Interactive)
        {
            var invoker = new EditInvoker();
            invoker.SetContainer(Container);
            invoker.SetInteractive(Interactive);
            return ((IQueryContext)context).InvokeAsync(EditInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Boolean Interactive)
        {
            var invoker = new EditInvoker();
            invoker.SetContainer(Container);
            invoker.SetInteractive(Interactive);
            ((IQueryContext)context).InvokeAsync(EditInvoker.Name, invoker._args).Wait();
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(EditInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(EditInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static EditInvoker Create()
        {
            return new EditInvoker();
        }
    }
}
