namespace Melmedex.AQWA.Commands
{
    /// <summary>Updates the geometry source component attached to the current component.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSolutionInvoker
    {
        /// <summary>The name of the command as exposed to the workbench</summary>
        public static string Name = "UpdateSolution";

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>Asynchronously update the containing component.</summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object RemainingDownstreamContainers)
        {
            UpdateSolutionInvoker commandInvoker = new UpdateSolutionInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            return context.InvokeAsync(Name, commandInvoker._args);
        }
        /// <summary>Update the containing component.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object RemainingDownstreamContainers)
        {
            UpdateSolutionInvoker commandInvoker = new UpdateSolutionInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
        }
        /// <summary>Create a new UpdateSolutionCommandInvoker  object to configure additional
        ///          arguments.</summary>
        public static UpdateSolutionInvoker Create()
        {
            return new UpdateSolutionInvoker();
        }
        public UpdateSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }
        public UpdateSolutionInvoker SetRemainingDownstreamContainers(System.Object RemainingDownstreamContainers)
        {
            this._args["RemainingDownstreamContainers"] = RemainingDownstreamContainers;
            return this;
        }

        /// <summary>Update the containing component.</summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>Asynchronously update the containing component.</summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
