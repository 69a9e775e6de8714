namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
        
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshInputInvoker
    {
        public static string Name = "RefreshInput";
        
        public RefreshInputInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public RefreshInputInvoker SetInteractive(System.Boolean Interactive)
        {
            _args["Interactive"] = Interactive;
            return this;
        }
        
        public RefreshInputInvoker SetLeaveEditorOpened(System.Boolean LeaveEditorOpened)
        {
            _args["LeaveEditorOpened"] = LeaveEditorOpened;
            return this;
        }
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Boolean Interactive, System.Boolean LeaveEditorOpened)
        {
            var invoker = new RefreshInputInvoker();
            invoker.SetContainer(Container);
            invoker.SetInteractive(Interactive);
            invoker.SetLeaveEditorOpened(LeaveEditorOpened);
            return ((IQueryContext)context).InvokeAsync(RefreshInputInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Boolean Interactive, System.Boolean LeaveEditorOpened)
        {
            var invoker = new RefreshInputInvoker();
            invoker.SetContainer(Container);
            invoker.SetInteractive(Interactive);
            invoker.SetLeaveEditorOpened(LeaveEditorOpened);
            ((IQueryContext)context).InvokeAsync(RefreshInputInvoker.Name, invoker._args).Wait();
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(RefreshInputInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(RefreshInputInvoker.Name, _args);
        }
        
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static RefreshInputInvoker Create()
        {
            return new RefreshInputInvoker();
        }
    }
}
