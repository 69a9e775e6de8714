namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Release license Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseLicenseInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "ReleaseLicense";

        /// <summary>
        /// Invoke the ReleaseLicense method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model)
        {
            // Each call sends only the model whose license is released.
            ReleaseLicenseInvoker handler = new ReleaseLicenseInvoker();
            handler.SetModel(Model);
            // Returns without waiting, so the license may still be held when this returns.
            return context.InvokeAsync(ReleaseLicenseInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the ReleaseLicense method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model)
        {
            ReleaseLicenseInvoker handler = new ReleaseLicenseInvoker();
            handler.SetModel(Model);
            // Blocks until the release command has completed.
            context.InvokeAsync(ReleaseLicenseInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static ReleaseLicenseInvoker Create()
        {
            // Model starts unset; set it before invoking.
            return new ReleaseLicenseInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Model.
        /// </summary>
        public ReleaseLicenseInvoker SetModel(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model)
        {
            // The key "Model" must match the host parameter name.
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// Invokes the ReleaseLicense method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Calling this twice sends the release request twice with the same model.
            context.InvokeAsync(ReleaseLicenseInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the ReleaseLicense method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns at once; wait on the result if later steps need the license to be free.
            return context.InvokeAsync(ReleaseLicenseInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public ReleaseLicenseInvoker() {}

            /// <summary>
            /// Arguments for calling ReleaseLicense. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
