namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    
    /// <summary>
    /// Invoker for the AddUpstreamConnection command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddUpstreamConnectionInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The name of the command.
        /// </summary>
        public static string Name = "AddUpstreamConnection";

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Container">The data container that we are adding the mesh to.</param>
        /// <param name="FilePath">The absolute path to the .dat file to be uploaded into the FEM Data Container.</param>
        /// <param name="ModelType">The type of model we are importing.</param>
        /// <param name="ConnectionKey">The connection object.</param>
        /// <returns>An awaitable object that can be used to wait for the command to execute on the server.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string FilePath, object ModelType, object ConnectionKey)
        {
            AddUpstreamConnectionInvoker invoker = new AddUpstreamConnectionInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            invoker.SetModelType(ModelType);
            invoker.SetConnectionKey(ConnectionKey);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invoke the command synchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Container">The data container that we are adding the mesh to.</param>
        /// <param name="FilePath">The absolute path to the .dat file to be uploaded into the FEM Data Container.</param>
        /// <param name="ModelType">The type of model we are importing.</param>
        /// <param name="ConnectionKey">The connection object.</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string FilePath, object ModelType, object ConnectionKey)
        {
            AddUpstreamConnectionInvoker invoker = new AddUpstreamConnectionInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            invoker.SetModelType(ModelType);
            invoker.SetConnectionKey(ConnectionKey);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Create an invoker.
        /// </summary>
        /// <returns>An invoker for any argument you want.</returns>
        public static AddUpstreamConnectionInvoker Create()
        {
            return new AddUpstreamConnectionInvoker();
        }

        /// <summary>
        /// Set the Container argument.
        /// </summary>
        /// <param name="Container">The data container that we are adding the mesh to.</param>
        /// <returns>This.</returns>
        public AddUpstreamConnectionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set the FilePath argument.
        /// </summary>
        /// <param name="FilePath">The absolute path to the .dat file to be uploaded into the FEM Data Container.</param>
        /// <returns>This.</returns>
        public AddUpstreamConnectionInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Set the ModelType argument.
        /// </summary>
        /// <param name="ModelType">The type of model we are importing.</param>
        /// <returns>This.</returns>
        public AddUpstreamConnectionInvoker SetModelType(object ModelType)
        {
            _args["ModelType"] = ModelType;
            return this;
        }

        /// <summary>
        /// Set the ConnectionKey argument.
        /// </summary>
        /// <param name="ConnectionKey">The connection object.</param>
        /// <returns>This.</returns>
        public AddUpstreamConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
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
