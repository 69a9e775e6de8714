namespace Melmedex.ICEMCFD
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invoker for Refresh.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "Refresh";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object Update, object UpstreamList)
        {
            RefreshInvoker invoker = new RefreshInvoker();
            invoker.SetContainer(Container);
            invoker.SetUpdate(Update);
            invoker.SetUpstreamList(UpstreamList);

            return context.InvokeAsync(RefreshInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object Update, object UpstreamList)
        {
            RefreshInvoker invoker = new RefreshInvoker();
            invoker.SetContainer(Container);
            invoker.SetUpdate(Update);
            invoker.SetUpstreamList(UpstreamList);

            context.InvokeAsync(RefreshInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// RefreshInvoker constructor.
        /// </summary>
        public RefreshInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static RefreshInvoker Create()
        {
            return new RefreshInvoker();
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public RefreshInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set Update.
        /// </summary>
        public RefreshInvoker SetUpdate(object Update)
        {
            _args[@"Update"] = Update;
            return this;
        }

        /// <summary>
        /// Set UpstreamList.
        /// </summary>
        public RefreshInvoker SetUpstreamList(object UpstreamList)
        {
            _args[@"UpstreamList"] = UpstreamList;
            return this;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
