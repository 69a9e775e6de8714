/*
 * Exposes an advanced "AddConnection" command whose [Parameter] fields are filled in before
 * Execute hands them, unchanged, to RepositoryModel.Instance.OpenConnection.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.EKM.Models;

namespace Melmedex.EKM.Commands
{
    [Command("AddConnection", Exposure = ExposureLevel.Advanced)]
    public class AddConnectionCommand: ICommand
    {
        [Parameter]
        public string Name;

        [Parameter]
        public string Url;

        [Parameter]
        public string Workspace;

        [Parameter]
        public string UserName;

        [Parameter]
        public string Password;

        [Parameter]
        public bool CredentialsSaved;

        /// <summary>
        /// Executes the AddConnection command.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The argument order is name, URL, workspace, user name, password, then the
            // saved-credentials flag.
            RepositoryModel.Instance.OpenConnection(Name, Url, Workspace, UserName, Password, CredentialsSaved);
        }
    }
}
