/*
 * Binds the setup named by a data reference and hands back a connection key, such as the one the
 * acquire command returned for that setup.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    ///     Release setup data connection command: a downstream cell hands its key back
    /// </summary>
    [Command(Exposure = ExposureLevel.StandaloneExtension, Namespace = "Turbo")]
    [DataEntityMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup", "VistaTFSetup",
        "ReleaseDataConnection")]
    public class ReleaseSetupDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Guid that this command hands back to the setup.
        /// </summary>
        [Parameter]
        public Guid ConnectionKey;

        public void Execute(IFullContext context)
        {
            // The setup is bound from Entity on each run before the key is released in this
            // context.
            context.Project.Bind<Setup>(Entity).ReleaseDataConnection(context, ConnectionKey);
        }
    }
}
