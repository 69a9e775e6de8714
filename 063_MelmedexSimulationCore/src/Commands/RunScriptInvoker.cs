namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// RunScript Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class RunScriptInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "RunScript";

        /// <summary>
        /// Invoke the RunScript method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string FilePath, bool IsMeshing, string ModelName, Melmedex.Core.Commands.Output<string> XMLResult)
        {
            // Unlike ImportLegacyDatabase, the caller supplies the Output, so it owns the object
            // the result is written to.
            RunScriptInvoker handler = new RunScriptInvoker();
            handler.SetFilePath(FilePath);
            // Stored as an explicit bool, so false is sent rather than left absent.
            handler.SetIsMeshing(IsMeshing);
            handler.SetModelName(ModelName);
            // The caller's Output is registered as an argument; its value is meaningful only after
            // the command completes.
            handler.SetXMLResult(XMLResult);
            // Returns before the script finishes, so XMLResult may still be empty.
            return context.InvokeAsync(RunScriptInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the RunScript method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string FilePath, bool IsMeshing, string ModelName, Melmedex.Core.Commands.Output<string> XMLResult)
        {
            RunScriptInvoker handler = new RunScriptInvoker();
            handler.SetFilePath(FilePath);
            handler.SetIsMeshing(IsMeshing);
            handler.SetModelName(ModelName);
            handler.SetXMLResult(XMLResult);
            // After this returns, the caller can read XMLResult from the Output it passed in.
            context.InvokeAsync(RunScriptInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static RunScriptInvoker Create()
        {
            // All four parameters start unset; XMLResult needs an Output to receive the script
            // result.
            return new RunScriptInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for FilePath.
        /// </summary>
        public RunScriptInvoker SetFilePath(string FilePath)
        {
            // The script path is passed unchanged.
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for IsMeshing.
        /// </summary>
        public RunScriptInvoker SetIsMeshing(bool IsMeshing)
        {
            // Overwrites any earlier flag.
            _args["IsMeshing"] = IsMeshing;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for ModelName.
        /// </summary>
        public RunScriptInvoker SetModelName(string ModelName)
        {
            // Overwrites any earlier model name.
            _args["ModelName"] = ModelName;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for XMLResult.
        /// </summary>
        public RunScriptInvoker SetXMLResult(Melmedex.Core.Commands.Output<string> XMLResult)
        {
            // Replacing the Output means the result goes to the new object, not to one set
            // earlier.
            _args["XMLResult"] = XMLResult;
            return this;
        }

        /// <summary>
        /// Invokes the RunScript method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Reuses the stored arguments, including the same Output, on every call.
            context.InvokeAsync(RunScriptInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the RunScript method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns immediately; read the Output only after this result completes.
            return context.InvokeAsync(RunScriptInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public RunScriptInvoker() {}

            /// <summary>
            /// Arguments for calling RunScript. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
