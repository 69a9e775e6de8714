namespace Melmedex.EKM.Commands
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// The invoker for UpdateFilesFromRepositoryCommand
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateFilesFromRepositoryInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
        /// <summary>
        /// Command name
        /// </summary>
        public static string Name = "UpdateFilesFromRepository";

        /// <summary>
        /// Invokes the UpdateFilesFromRepositoryInvoker command asynchronously.
        /// </summary>
        /// <param name="context">Menu context</param>
        /// <param name="RepositoryFiles">Collection of repository files to be replaced in the project.</param>
        /// <returns>Completion AsyncTask that produces a result when invoked.</returns>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, List<DataReference> RepositoryFiles)
        {
            UpdateFilesFromRepositoryInvoker invoker = new UpdateFilesFromRepositoryInvoker();
            invoker.SetRepositoryFiles(RepositoryFiles);
            return context.InvokeAsync(UpdateFilesFromRepositoryInvoker.Name, invoker._args);
        }

        /// <summary>
        /// Invokes the UpdateFilesFromRepositoryInvoker command and Wait-s for it to
        /// complete.
        /// </summary>
        /// <param name="context">Menu context</param>
        /// <param name="RepositoryFiles">Collection of repository files to be replaced in the project.</param>
        public static void InvokeAndWait(IProtectedContext context, List<DataReference> RepositoryFiles)
        {
            UpdateFilesFromRepositoryInvoker invoker = new UpdateFilesFromRepositoryInvoker();
            invoker.SetRepositoryFiles(RepositoryFiles);
            context.InvokeAsync(UpdateFilesFromRepositoryInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Creates this instance.
        /// </summary>
        /// <returns>Invoker instance</returns>
        public static UpdateFilesFromRepositoryInvoker Create()
        {
            return new UpdateFilesFromRepositoryInvoker();
        }

        /// <summary>
        /// Sets the RepositoryFiles property to be used when this command is
        /// invoked.
        /// </summary>
        /// <param name="RepositoryFiles">Collection of repository files to be replaced in the project.</param>
        /// <returns>This instance</returns>
        public UpdateFilesFromRepositoryInvoker SetRepositoryFiles(List<DataReference> RepositoryFiles)
        {
            this._args["RepositoryFiles"] = RepositoryFiles;
            return this;
        }

        /// <summary>
        /// Invokes this command and Wait-s for it to complete.
        /// </summary>
        /// <param name="context">Menu context</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(UpdateFilesFromRepositoryInvoker.Name, this._args).Wait();
        }

        /// <summary>
        /// Invokes this command asynchronously.
        /// </summary>
        /// <param name="context">Menu context</param>
        /// <returns>Completion AsyncTask that produces a result when invoked.</returns>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(UpdateFilesFromRepositoryInvoker.Name, this._args);
        }
    }
}
