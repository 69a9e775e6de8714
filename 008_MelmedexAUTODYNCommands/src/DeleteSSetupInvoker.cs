namespace Melmedex.AUTODYN.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteSSetupInvoker
    {
        public static string Name = "DeleteSSetup";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new DeleteSSetupInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(DeleteSSetupInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new DeleteSSetupInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(DeleteSSetupInvoker.Name, invoker._args).Wait();
        }

        public static DeleteSSetupInvoker Create()
        {
            return new DeleteSSetupInvoker();
        }

        public DeleteSSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(DeleteSSetupInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(DeleteSSetupInvoker.Name, _args);
        }
    }
}
