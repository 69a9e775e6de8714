using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using com.melmedex.ingress.connector.model;
using Melmedex.EKM.Models;
using Melmedex.Core.Locale;
using com.melmedex.ingress.client.api;

namespace Melmedex.EKM.Commands
{
    /// <summary>
    /// Unregisters this Workbench session by deleting all job object(s) created 
    /// in EKM to control it.
    /// </summary>
    [Command("UnregisterSession", Exposure = ExposureLevel.Internal)]
    public class UnregisterSessionCommand : ICommand
    {
            /// <summary>
            /// Executes the command with the provided context.
            /// </summary>
            /// <param name="context">The context to be used while executing the command.</param>
            public void Execute(IFullContext context)
            {
            }
    }
}
