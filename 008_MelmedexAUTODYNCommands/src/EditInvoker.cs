namespace Melmedex.AUTODYN.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditInvoker
    {
        public static string Name = "Edit";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new EditInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(EditInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new EditInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(EditInvoker.Name, invoker._args).Wait();
        }

        public static EditInvoker Create()
        {
            return new EditInvoker();
        }

        public EditInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(EditInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(EditInvoker.Name, _args);
        }
    }
}
