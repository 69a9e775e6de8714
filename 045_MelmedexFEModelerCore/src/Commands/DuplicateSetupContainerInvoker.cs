namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    using System;
    using System.Collections.Generic;
    
    /// <summary>
    /// Invoker for the DuplicateSetupContainer command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateSetupContainerInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The name of the command.
        /// </summary>
        public static string Name = "DuplicateSetupContainer";

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Name">User visible name to be assigned to this container.</param>
        /// <param name="Container">Setup container to be duplicated.</param>
        /// <param name="UpstreamContainerMap">Container mapping from solver system upstream container to duplicated system upstream container.</param>
        /// <param name="AllSystemProperties">Base System system properties.</param>
        /// <param name="CreatedContainer">Created data container.</param>
        /// <returns>An awaitable object that can be used to wait for the command to execute on the server.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String Name, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap, object AllSystemProperties, Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            DuplicateSetupContainerInvoker invoker = new DuplicateSetupContainerInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetAllSystemProperties(AllSystemProperties);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(DuplicateSetupContainerInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invoke the command synchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Name">User visible name to be assigned to this container.</param>
        /// <param name="Container">Setup container to be duplicated.</param>
        /// <param name="UpstreamContainerMap">Container mapping from solver system upstream container to duplicated system upstream container.</param>
        /// <param name="AllSystemProperties">Base System system properties.</param>
        /// <param name="CreatedContainer">Created data container.</param>
        public static void InvokeAndWait(IProtectedContext context, System.String Name, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap, object AllSystemProperties, Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            DuplicateSetupContainerInvoker invoker = new DuplicateSetupContainerInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetAllSystemProperties(AllSystemProperties);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(DuplicateSetupContainerInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Create an invoker.
        /// </summary>
        /// <returns>An invoker for any argument you want.</returns>
        public static DuplicateSetupContainerInvoker Create()
        {
            return new DuplicateSetupContainerInvoker();
        }

        /// <summary>
        /// Set the Name argument.
        /// </summary>
        /// <param name="Name">User visible name to be assigned to this container.</param>
        /// <returns>This.</returns>
        public DuplicateSetupContainerInvoker SetName(System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }

        /// <summary>
        /// Set the Container argument.
        /// </summary>
        /// <param name="Container">Setup container to be duplicated.</param>
        /// <returns>This.</returns>
        public DuplicateSetupContainerInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set the UpstreamContainerMap argument.
        /// </summary>
        /// <param name="UpstreamContainerMap">Container mapping from solver system upstream container to duplicated system upstream container.</param>
        /// <returns>This.</returns>
        public DuplicateSetupContainerInvoker SetUpstreamContainerMap(Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }

        /// <summary>
        /// Set the AllSystemProperties argument.
        /// </summary>
        /// <param name="AllSystemProperties">Base System system properties.</param>
        /// <returns>This.</returns>
        public DuplicateSetupContainerInvoker SetAllSystemProperties(object AllSystemProperties)
        {
            _args["AllSystemProperties"] = AllSystemProperties;
            return this;
        }

        /// <summary>
        /// Set the CreatedContainer argument.
        /// </summary>
        /// <param name="CreatedContainer">Created data container.</param>
        /// <returns>This.</returns>
        public DuplicateSetupContainerInvoker SetCreatedContainer(Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        /// <summary>
        /// Invoke and wait.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke and get the awaitable.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <returns>An awaitable object that can be used to wait for the command to execute on the server.</returns>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
