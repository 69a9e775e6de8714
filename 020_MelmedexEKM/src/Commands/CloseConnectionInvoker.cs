//------------------------------------------------------------------------------
// CODE GENERATION COMMENTS:
// This file will be regenerated when the application is built or when
// the command configuration changes. Changes made here will be lost.
//------------------------------------------------------------------------------

using System.CodeDom.Compiler;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using DbCon = Melmedex.Core.Commands.Standard;
namespace Melmedex.EKM.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CloseConnectionInvoker
    {
        /// <summary>
        /// The name of the command for invocation by other commands.
        /// </summary>
        /// <blame>Generated</blame>
        public static string Name = "CloseConnection";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke the CloseConnection command asynchronously.
        /// <param name="context">Command context the command will be invoked in.</param>
        /// <param name="Name">Name of connection to remove.</param>
        /// </summary>
        /// <returns>An asynchronous result object for querying about the result of command execution.</returns>
        /// <blame>Generated</blame>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String Name)
        {
            CloseConnectionInvoker helper = new CloseConnectionInvoker();
            helper.SetName(Name);
            return context.InvokeAsync(CloseConnectionInvoker.Name, helper._args);
        }

        /// <summary>
        /// Invoke the CloseConnection command synchronously. This method will not return until the command has completed.
        /// <param name="context">Command context the command will be invoked in.</param>
        /// <param name="Name">Name of connection to remove.</param>
        /// </summary>
        /// <blame>Generated</blame>
        public static void InvokeAndWait(IProtectedContext context, System.String Name)
        {
            CloseConnectionInvoker helper = new CloseConnectionInvoker();
            helper.SetName(Name);
            context.InvokeAsync(CloseConnectionInvoker.Name, helper._args).Wait();
        }

        /// <summary>
        /// Create a command invoker instance. Specify the arguments to invoke and user methods to execute the command.
        /// </summary>
        public static CloseConnectionInvoker Create()
        {
            return new CloseConnectionInvoker();
        }

        /// <summary>
        /// Name of connection to remove.
        /// <param name="Name">value</param>
        /// </summary>
        /// <blame>Generated</blame>
        public CloseConnectionInvoker SetName(System.String Name)
        {
            this._args["Name"] = Name;
            return this;
        }

        /// <summary>
        /// Invoke the CloseConnection command synchronously. This method will not return until the command has completed.
        /// <param name="context">Command context the command will be invoked in.</param>
        /// </summary>
        /// <blame>Generated</blame>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke the CloseConnection command asynchronously.
        /// <param name="context">Command context the command will be invoked in.</param>
        /// </summary>
        /// <returns>An asynchronous result object for querying about the result of command execution.</returns>
        /// <blame>Generated</blame>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }

}
