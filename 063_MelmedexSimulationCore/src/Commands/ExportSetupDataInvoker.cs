namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// ExportSetupData Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportSetupDataInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "ExportSetupData";

        /// <summary>
        /// Invoke the ExportSetupData method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, string SetupDataType, string Path)
        {
            // The three parameters are set in signature order; the dictionary is keyed by name, so
            // the order does not matter.
            ExportSetupDataInvoker handler = new ExportSetupDataInvoker();
            handler.SetSetup(Setup);
            // The type is a free string passed unchanged; which values the host accepts is up to
            // the host command.
            handler.SetSetupDataType(SetupDataType);
            // Stored under "Path", not "FilePath" as the other commands use.
            handler.SetPath(Path);
            return context.InvokeAsync(ExportSetupDataInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the ExportSetupData method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup, string SetupDataType, string Path)
        {
            ExportSetupDataInvoker handler = new ExportSetupDataInvoker();
            handler.SetSetup(Setup);
            handler.SetSetupDataType(SetupDataType);
            handler.SetPath(Path);
            // Blocks until the setup data has been exported.
            context.InvokeAsync(ExportSetupDataInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static ExportSetupDataInvoker Create()
        {
            // No arguments are set; a missing key is not the same as a null value.
            return new ExportSetupDataInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Setup.
        /// </summary>
        public ExportSetupDataInvoker SetSetup(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Setup)
        {
            // The key must match the host parameter name exactly.
            _args["Setup"] = Setup;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for SetupDataType.
        /// </summary>
        public ExportSetupDataInvoker SetSetupDataType(string SetupDataType)
        {
            // Overwrites a previously set type.
            _args["SetupDataType"] = SetupDataType;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for Path.
        /// </summary>
        public ExportSetupDataInvoker SetPath(string Path)
        {
            // Overwrites a previously set path.
            _args["Path"] = Path;
            return this;
        }

        /// <summary>
        /// Invokes the ExportSetupData method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Reuses the stored dictionary on every call.
            context.InvokeAsync(ExportSetupDataInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the ExportSetupData method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns before the export completes.
            return context.InvokeAsync(ExportSetupDataInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public ExportSetupDataInvoker() {}

            /// <summary>
            /// Arguments for calling ExportSetupData. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
