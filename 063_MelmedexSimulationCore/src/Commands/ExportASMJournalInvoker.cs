namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// ExportASMJournal Command Signature
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportASMJournalInvoker
    {
        /// <summary>
        /// Name of the command.
        /// </summary>
        public static string Name = "ExportASMJournal";

        /// <summary>
        /// Invoke the ExportASMJournal method, Interface is generated.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, string FilePath)
        {
            // Uses the same argument pair as Export but a different command name, so only Name
            // decides which export runs.
            ExportASMJournalInvoker handler = new ExportASMJournalInvoker();
            handler.SetModel(Model);
            // The path is stored as given, with no normalisation or existence check here.
            handler.SetFilePath(FilePath);
            return context.InvokeAsync(ExportASMJournalInvoker.Name, handler._args);
        }


        /// <summary>
        /// Invoke and wait for the ExportASMJournal method, Interface is generated.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, string FilePath)
        {
            ExportASMJournalInvoker handler = new ExportASMJournalInvoker();
            handler.SetModel(Model);
            handler.SetFilePath(FilePath);
            // Blocks until the journal export command completes.
            context.InvokeAsync(ExportASMJournalInvoker.Name, handler._args).Wait();
        }


        /// <summary>
        /// Create invoker for this command (only use if both context and commands must not be renamed)
        /// </summary>
        public static ExportASMJournalInvoker Create()
        {
            // Starts with no arguments; any parameter left unset is missing from the call.
            return new ExportASMJournalInvoker();
        }

        /// <summary>
        /// Specifies the parameter value for Model.
        /// </summary>
        public ExportASMJournalInvoker SetModel(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model)
        {
            // The key must match the host's parameter name exactly.
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// Specifies the parameter value for FilePath.
        /// </summary>
        public ExportASMJournalInvoker SetFilePath(string FilePath)
        {
            // Setting the path again replaces the earlier value.
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// Invokes the ExportASMJournal method and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Sends whatever the setters last stored, each time it is called.
            context.InvokeAsync(ExportASMJournalInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Asynchronously calls the ExportASMJournal method, Interface is generated.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            // Returns at once; the journal file may not exist yet when this returns.
            return context.InvokeAsync(ExportASMJournalInvoker.Name, _args);
        }

        /// <summary>
        /// Default constructor with all required parameters. 
        /// </summary>
        public ExportASMJournalInvoker() {}

            /// <summary>
            /// Arguments for calling ExportASMJournal. 
            /// </summary>
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
