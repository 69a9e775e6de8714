/*
 * Closes a named connection through the first route that applies: the repository model if it
 * reports the connection open, otherwise a connection loaded from ConnectionFactory.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.EKM.Models;
using com.melmedex.ingress.client.api;

namespace Melmedex.EKM.Commands
{
    [Command("CloseConnection", Exposure = ExposureLevel.Advanced)]
    public class CloseConnectionCommand : ICommand
    {
        [Parameter]
        public string Name;

        /// <summary>
        /// Executes the CloseConnection command.
        /// </summary>
        public void Execute(IFullContext context)
        {
            Execute(Name);
        }

        /// <summary>
        /// Being static, this lets other code close a connection without building a command
        /// instance.
        /// </summary>
        internal static void Execute(string name)
        {
            if (RepositoryModel.Instance.IsConnectionOpen(name))
            {
                RepositoryModel.Instance.CloseConnection(name);
                // Returning here keeps the factory route from running for a connection the model
                // already handled.
                return;
            }

            ConnectionDetails connectionDetails = ConnectionFactory.GetConnectionDetails(name);
            // An unknown name or a connection that is not opened ends the call silently.
            if (connectionDetails == null || connectionDetails.IsOpened() == false)
            {
                return;
            }

            Connection connection = ConnectionFactory.Load(name);
            if (connection == null)
            {
                return;
            }
            connection.Close(false, true);
        }
    }
}
