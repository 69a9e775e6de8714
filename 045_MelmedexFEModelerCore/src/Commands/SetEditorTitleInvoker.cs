namespace Melmedex.FEModeler.Core.Commands
{
    using Melmedex.Core.Commands;
    
    /// <summary>
    /// Invoker for the SetEditorTitle command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetEditorTitleInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// The name of the command.
        /// </summary>
        public static string Name = "SetEditorTitle";

        /// <summary>
        /// Invoke the command asynchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Container">The data container that owns the editor.</param>
        /// <param name="Title">The updated editor title.</param>
        /// <param name="Coordinate">The latest data container coordinate.</param>
        /// <returns>An awaitable object that can be used to wait for the command to execute on the server.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleInvoker invoker = new SetEditorTitleInvoker();
            invoker.SetContainer(Container);
            invoker.SetTitle(Title);
            invoker.SetCoordinate(Coordinate);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invoke the command synchronously.
        /// </summary>
        /// <param name="context">Context in which to execute the command.</param>
        /// <param name="Container">The data container that owns the editor.</param>
        /// <param name="Title">The updated editor title.</param>
        /// <param name="Coordinate">The latest data container coordinate.</param>
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Title, string Coordinate)
        {
            SetEditorTitleInvoker invoker = new SetEditorTitleInvoker();
            invoker.SetContainer(Container);
            invoker.SetTitle(Title);
            invoker.SetCoordinate(Coordinate);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Create an invoker.
        /// </summary>
        /// <returns>An invoker for any argument you want.</returns>
        public static SetEditorTitleInvoker Create()
        {
            return new SetEditorTitleInvoker();
        }

        /// <summary>
        /// Set the Container argument.
        /// </summary>
        /// <param name="Container">The data container that owns the editor.</param>
        /// <returns>This.</returns>
        public SetEditorTitleInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Set the Title argument.
        /// </summary>
        /// <param name="Title">The updated editor title.</param>
        /// <returns>This.</returns>
        public SetEditorTitleInvoker SetTitle(string Title)
        {
            _args["Title"] = Title;
            return this;
        }

        /// <summary>
        /// Set the Coordinate argument.
        /// </summary>
        /// <param name="Coordinate">The latest data container coordinate.</param>
        /// <returns>This.</returns>
        public SetEditorTitleInvoker SetCoordinate(string Coordinate)
        {
            _args["Coordinate"] = Coordinate;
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
