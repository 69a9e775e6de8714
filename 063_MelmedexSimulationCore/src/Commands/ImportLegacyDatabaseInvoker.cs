namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// ImportLegacyDatabase Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportLegacyDatabaseInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "ImportLegacyDatabase";

        /// <summary>
        /// Invoke the ImportLegacyDatabase method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string FilePath, bool UseThisAsSource, string SourcePeristenceId)
        {
            // The class is named ImportLegacyDatabase although its file says
            // LoadLegacyDatabaseWithMigrate; only Name decides which command runs.
            ImportLegacyDatabaseInvoker handler = new ImportLegacyDatabaseInvoker();
            handler.SetFilePath(FilePath);
            handler.SetUseThisAsSource(UseThisAsSource);
            // The key keeps the spelling "SourcePeristenceId", which must match the host parameter
            // exactly.
            handler.SetSourcePeristenceId(SourcePeristenceId);
            // The command writes its result into this Output object instead of returning it.
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> LegacyDatabaseDataReferenceOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            // The Output must be in the dictionary before dispatch, or the command has nowhere to
            // put the reference.
            handler.SetLegacyDatabaseDataReferenceOutput(LegacyDatabaseDataReferenceOutput);
            // The CommandAsyncResult is discarded, so callers of this overload see the Output but
            // have no handle for waiting on completion.
            context.InvokeAsync(ImportLegacyDatabaseInvoker.Name, handler._args);
            // The Output may still be empty when returned; its value is set only once the command
            // has run.
            return LegacyDatabaseDataReferenceOutput;
        }


        /// <summary>
        /// Invoke and wait for the ImportLegacyDatabase method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string FilePath, bool UseThisAsSource, string SourcePeristenceId)
        {
            ImportLegacyDatabaseInvoker handler = new ImportLegacyDatabaseInvoker();
            handler.SetFilePath(FilePath);
            handler.SetUseThisAsSource(UseThisAsSource);
            handler.SetSourcePeristenceId(SourcePeristenceId);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> LegacyDatabaseDataReferenceOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            handler.SetLegacyDatabaseDataReferenceOutput(LegacyDatabaseDataReferenceOutput);
            // Waiting first guarantees the command has finished before the Output is read.
            context.InvokeAsync(ImportLegacyDatabaseInvoker.Name, handler._args).Wait();
            // Get() is read only after Wait(), so it reflects what the command wrote.
            return LegacyDatabaseDataReferenceOutput.Get();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static ImportLegacyDatabaseInvoker Create()
        {
            // Used alone, no Output is registered, so the imported reference cannot be retrieved.
            return new ImportLegacyDatabaseInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for FilePath.
        /// </summary>
        public ImportLegacyDatabaseInvoker SetFilePath(string FilePath)
        {
            // The path is passed unchanged.
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for UseThisAsSource.
        /// </summary>
        public ImportLegacyDatabaseInvoker SetUseThisAsSource(bool UseThisAsSource)
        {
            // Stored as an explicit bool, so false is sent rather than omitted.
            _args["UseThisAsSource"] = UseThisAsSource;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for SourcePeristenceId.
        /// </summary>
        public ImportLegacyDatabaseInvoker SetSourcePeristenceId(string SourcePeristenceId)
        {
            // The key spelling must stay as it is to bind to the host parameter.
            _args["SourcePeristenceId"] = SourcePeristenceId;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for LegacyDatabaseDataReferenceOutput.
        /// </summary>
        public ImportLegacyDatabaseInvoker SetLegacyDatabaseDataReferenceOutput(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> LegacyDatabaseDataReferenceOutput)
        {
            // The caller keeps this same Output instance and reads the result from it after
            // completion.
            _args["LegacyDatabaseDataReferenceOutput"] = LegacyDatabaseDataReferenceOutput;
            return this;
        }

        /// <summary>
        /// Invokes the ImportLegacyDatabase method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns nothing; the result is readable only through an Output set beforehand.
            context.InvokeAsync(ImportLegacyDatabaseInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the ImportLegacyDatabase method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns immediately; the Output is not filled until the command completes.
            return context.InvokeAsync(ImportLegacyDatabaseInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public ImportLegacyDatabaseInvoker() {}

            /// <summary>
            /// Arguments for calling ImportLegacyDatabase. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
