/*
 * Binds the referenced entity to a Solution in the context's project and asks it to release the
 * data connection identified by ConnectionKey. Any exception thrown while binding is discarded, so
 * the release is then skipped without an error reaching the caller.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    ///     Release restart data connection command
    /// </summary>
    [Command(Exposure = ExposureLevel.StandaloneExtension, Namespace = "Turbo")]
    [DataEntityMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution", "VistaTFSolution",
        "ReleaseDataConnection")]
    public class ReleaseRestartDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public Guid ConnectionKey;

        public void Execute(IFullContext context)
        {
            System.Console.WriteLine("Releasing turbo geometry connection");

            Solution solution = null;
            try
            {
                solution = context.Project.Bind<Solution>(Entity);

            }
            catch (Exception)
            {
            }

            // Runs only when the bind succeeded, since solution stays null after a caught
            // exception.
            solution?.ReleaseDataConnection(context, ConnectionKey);
        }
    }
}
