namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// AddSimulationBranches Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddSimulationBranchesInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "AddSimulationBranches";

        /// <summary>
        /// Invoke the AddSimulationBranches method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // A fresh invoker per call keeps the arguments of concurrent callers apart.
            AddSimulationBranchesInvoker handler = new AddSimulationBranchesInvoker();
            // Sets the "Container" key, whose name must match the host command's parameter name
            // exactly.
            handler.SetContainer(Container);
            // Returns without waiting, so the command may still be running when this method
            // returns.
            return context.InvokeAsync(AddSimulationBranchesInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the AddSimulationBranches method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            AddSimulationBranchesInvoker handler = new AddSimulationBranchesInvoker();
            handler.SetContainer(Container);
            // Wait() blocks the calling thread until the host command completes.
            context.InvokeAsync(AddSimulationBranchesInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static AddSimulationBranchesInvoker Create()
        {
            // Returns an invoker with no arguments set; any parameter not set through a setter is
            // absent from the dictionary, not null.
            return new AddSimulationBranchesInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Container.
        /// </summary>
        public AddSimulationBranchesInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // The indexer overwrites any earlier value, so calling a setter twice keeps only the
            // last value.
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Invokes the AddSimulationBranches method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Sends the same dictionary every time, so repeated calls reuse whatever the setters
            // last stored.
            context.InvokeAsync(AddSimulationBranchesInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the AddSimulationBranches method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // The dictionary is passed by reference; changing a parameter after this call but
            // before the command reads it alters what the command sees.
            return context.InvokeAsync(AddSimulationBranchesInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public AddSimulationBranchesInvoker() {}

            /// <summary>
            /// Arguments for calling AddSimulationBranches. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
