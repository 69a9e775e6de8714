namespace Melmedex.AQWA.Commands
{
    /// <summary>Command to get the state of the application. This method takes Container to identify the current Aqwa container in the Workbench project tree.
    /// This method will be used to know whether the Analysis component needs to be updated or can be left as-is.
    /// e.g. after it has been updated/refreshed, or is in last known state.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetAnalysisStateInvoker
    {
        /// <summary>The name of the command as exposed to the workbench</summary>
        public static string Name = "GetAnalysisState";

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>Asynchronously get the node analysis state.</summary>
        public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object DefaultState)
        {
            GetAnalysisStateInvoker commandInvoker = new GetAnalysisStateInvoker();
            commandInvoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            commandInvoker.SetState(State);
            commandInvoker.SetDefaultState(DefaultState);
            context.InvokeAsync(Name, commandInvoker._args);
            return State;
        }
        /// <summary>Get the node analysis state.</summary>
        public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Object DefaultState)
        {
            GetAnalysisStateInvoker commandInvoker = new GetAnalysisStateInvoker();
            commandInvoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            commandInvoker.SetState(State);
            commandInvoker.SetDefaultState(DefaultState);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
            return State.Get();
        }
        /// <summary>Create a new GetAnalysisStateCommandInvoker  object to configure additional
        ///          arguments.</summary>
        public static GetAnalysisStateInvoker Create()
        {
            return new GetAnalysisStateInvoker();
        }
        public GetAnalysisStateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }
        public GetAnalysisStateInvoker SetState(System.Object State)
        {
            this._args["State"] = State;
            return this;
        }
        public GetAnalysisStateInvoker SetDefaultState(System.Object DefaultState)
        {
            this._args["DefaultState"] = DefaultState;
            return this;
        }

        /// <summary>Get the node analysis state.</summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>Asynchronously get the node analysis state.</summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
