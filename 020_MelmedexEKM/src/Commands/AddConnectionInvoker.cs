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
    public class AddConnectionInvoker
    {
        /// <summary>
        /// The name of the command for invocation by other commands.
        /// </summary>
        /// <blame>Generated</blame>
        public static string Name = "AddConnection";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Invoke the AddConnection command asynchronously.
        /// <param name="context">Command context the command will be invoked in.</param>
        /// <param name="Name">Name of connection.</param>
        /// <param name="Url">EKM url.</param>
        /// <param name="Workspace">EKM Workspace.</param>
        /// <param name="UserName">user name for EKM explorer.</param>
        /// <param name="Password">password for EKM explorer.</param>
        /// <param name="CredentialsSaved">Whether the credentials are saved.</param>
        /// </summary>
        /// <returns>An asynchronous result object for querying about the result of command execution.</returns>
        /// <blame>Generated</blame>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String Name, System.String Url, System.String Workspace, System.String UserName, System.String Password, System.Boolean CredentialsSaved)
        {
            AddConnectionInvoker helper = new AddConnectionInvoker();
            helper.SetName(Name);
            helper.SetUrl(Url);
            helper.SetWorkspace(Workspace);
            helper.SetUserName(UserName);
            helper.SetPassword(Password);
            helper.SetCredentialsSaved(CredentialsSaved);
            return context.InvokeAsync(AddConnectionInvoker.Name, helper._args);
        }

        /// <summary>
        /// Invoke the AddConnection command synchronously. This method will not return until the command has completed.
        /// <param name="context">Command context the command will be invoked in.</param>
        /// <param name="Name">Name of connection.</param>
        /// <param name="Url">EKM url.</param>
        /// <param name="Workspace">EKM Workspace.</param>
        /// <param name="UserName">user name for EKM explorer.</param>
        /// <param name="Password">password for EKM explorer.</param>
        /// <param name="CredentialsSaved">Whether the credentials are saved.</param>
        /// </summary>
        /// <blame>Generated</blame>
        public static void InvokeAndWait(IProtectedContext context, System.String Name, System.String Url, System.String Workspace, System.String UserName, System.String Password, System.Boolean CredentialsSaved)
        {
            AddConnectionInvoker helper = new AddConnectionInvoker();
            helper.SetName(Name);
            helper.SetUrl(Url);
            helper.SetWorkspace(Workspace);
            helper.SetUserName(UserName);
            helper.SetPassword(Password);
            helper.SetCredentialsSaved(CredentialsSaved);
            context.InvokeAsync(AddConnectionInvoker.Name, helper._args).Wait();
        }

        /// <summary>
        /// Create a command invoker instance. Specify the arguments to invoke and user methods to execute the command.
        /// </summary>
        public static AddConnectionInvoker Create()
        {
            return new AddConnectionInvoker();
        }

        /// <summary>
        /// Name of connection.
        /// <param name="Name">value</param>
        /// </summary>
        /// <blame>Generated</blame>
        public AddConnectionInvoker SetName(System.String Name)
        {
            this._args["Name"] = Name;
            return this;
        }

        /// <summary>
        /// EKM url.
        /// <param name="Url">value</param>
        /// </summary>
        /// <blame>Generated</blame>
        public AddConnectionInvoker SetUrl(System.String Url)
        {
            this._args["Url"] = Url;
            return this;
        }

        /// <summary>
        /// EKM Workspace.
        /// <param name="Workspace">value</param>
        /// </summary>
        /// <blame>Generated</blame>
        public AddConnectionInvoker SetWorkspace(System.String Workspace)
        {
            this._args["Workspace"] = Workspace;
            return this;
        }

        /// <summary>
        /// user name for EKM explorer.
        /// <param name="UserName">value</param>
        /// </summary>
        /// <blame>Generated</blame>
        public AddConnectionInvoker SetUserName(System.String UserName)
        {
            this._args["UserName"] = UserName;
            return this;
        }

        /// <summary>
        /// password for EKM explorer.
        /// <param name="Password">value</param>
        /// </summary>
        /// <blame>Generated</blame>
        public AddConnectionInvoker SetPassword(System.String Password)
        {
            this._args["Password"] = Password;
            return this;
        }

        /// <summary>
        /// Whether the credentials are saved.
        /// <param name="CredentialsSaved">value</param>
        /// </summary>
        /// <blame>Generated</blame>
        public AddConnectionInvoker SetCredentialsSaved(System.Boolean CredentialsSaved)
        {
            this._args["CredentialsSaved"] = CredentialsSaved;
            return this;
        }

        /// <summary>
        /// Invoke the AddConnection command synchronously. This method will not return until the command has completed.
        /// <param name="context">Command context the command will be invoked in.</param>
        /// </summary>
        /// <blame>Generated</blame>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invoke the AddConnection command asynchronously.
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
