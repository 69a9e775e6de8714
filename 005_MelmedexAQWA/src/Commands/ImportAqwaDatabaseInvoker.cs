using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// This class exists for convenient invocation of the `ImportAqwaDatabase` command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportAqwaDatabaseInvoker
    {
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="FilePath">File Path of the AQWA file</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context,
            string FilePath)
        {
            ImportAqwaDatabaseInvoker invoker = new ImportAqwaDatabaseInvoker();
            invoker.SetFilePath(FilePath);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="FilePath">File Path of the AQWA file</param>
        public static void InvokeAndWait(IProtectedContext context,
            string FilePath)
        {
            ImportAqwaDatabaseInvoker invoker = new ImportAqwaDatabaseInvoker();
            invoker.SetFilePath(FilePath);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Returns an invoker that can be used to invoke this command.
        /// </summary>
        public static ImportAqwaDatabaseInvoker Create()
        {
            return new ImportAqwaDatabaseInvoker();
        }

        /// <summary>
        /// This method sets the value for the named property 'FilePath'.
        /// File Path of the AQWA file
        /// </summary>
        public ImportAqwaDatabaseInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <param name="context">Context used to invoke the command.</param>
        public CommandAsyncResult InvokeAsync(
            IProtectedContext context)
        {
            return context.InvokeAsync(
                Name,
                _args);
        }

        /// <summary>
        /// The name of the command being wrapped.
        /// </summary>
        public static string Name = "ImportAqwaDatabase";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
