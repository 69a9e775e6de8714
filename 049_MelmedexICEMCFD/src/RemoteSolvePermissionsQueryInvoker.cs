namespace Melmedex.ICEMCFD
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Invoker for RemoteSolvePermissionsQuery.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoteSolvePermissionsQueryInvoker
    {
        /// <summary>
        /// Invoker name.
        /// </summary>
        public static string Name = "RemoteSolvePermissionsQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            RemoteSolvePermissionsQueryInvoker invoker = new RemoteSolvePermissionsQueryInvoker();
            invoker.SetContainer(Container);
            invoker.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            invoker.SetIsPortalUpdate(IsPortalUpdate);
            invoker.SetInfoMessage(InfoMessage);

            var AllowUpdate = new Output<bool>();
            invoker.SetAllowUpdate(AllowUpdate);

            context.InvokeAsync(RemoteSolvePermissionsQueryInvoker.Name, invoker._args);

            return AllowUpdate;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
        {
            RemoteSolvePermissionsQueryInvoker invoker = new RemoteSolvePermissionsQueryInvoker();
            invoker.SetContainer(Container);
            invoker.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
            invoker.SetIsPortalUpdate(IsPortalUpdate);
            invoker.SetInfoMessage(InfoMessage);

            var AllowUpdate = new Output<bool>();
            invoker.SetAllowUpdate(AllowUpdate);

            context.InvokeAsync(RemoteSolvePermissionsQueryInvoker.Name, invoker._args).Wait();

            return AllowUpdate.Get();
        }

        /// <summary>
        /// RemoteSolvePermissionsQueryInvoker constructor.
        /// </summary>
        public RemoteSolvePermissionsQueryInvoker()
        {
        }

        /// <summary>
        /// Create.
        /// </summary>
        public static RemoteSolvePermissionsQueryInvoker Create()
        {
            return new RemoteSolvePermissionsQueryInvoker();
        }

        /// <summary>
        /// Set Container.
        /// </summary>
        public RemoteSolvePermissionsQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set IncludesOnlyBaseDesignPoint.
        /// </summary>
        public RemoteSolvePermissionsQueryInvoker SetIncludesOnlyBaseDesignPoint(bool IncludesOnlyBaseDesignPoint)
        {
            _args[@"IncludesOnlyBaseDesignPoint"] = IncludesOnlyBaseDesignPoint;
            return this;
        }

        /// <summary>
        /// Set IsPortalUpdate.
        /// </summary>
        public RemoteSolvePermissionsQueryInvoker SetIsPortalUpdate(bool IsPortalUpdate)
        {
            _args[@"IsPortalUpdate"] = IsPortalUpdate;
            return this;
        }

        /// <summary>
        /// Set InfoMessage.
        /// </summary>
        public RemoteSolvePermissionsQueryInvoker SetInfoMessage(Output<string> InfoMessage)
        {
            _args[@"InfoMessage"] = InfoMessage;
            return this;
        }

        /// <summary>
        /// Set AllowUpdate.
        /// </summary>
        public RemoteSolvePermissionsQueryInvoker SetAllowUpdate(Output<bool> AllowUpdate)
        {
            _args[@"AllowUpdate"] = AllowUpdate;
            return this;
        }

        /// <summary>
        /// Invoke this command and wait.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke async this command.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
