using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    ///     Acquire setup data connection command: a downstream cell gets its key to the setup data
    /// </summary>
    [Command(Exposure = ExposureLevel.Advanced, Namespace = "Turbo")]
    [DataEntityMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup", "VistaTFSetup",
        "AcquireDataConnection")]
    public class AcquireSetupDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter(IsReturnValue = true)]
        public Output<Guid> ConnectionKey;

        public void Execute(IFullContext context)
        {
            Setup setup = context.Project.Bind<Setup>(Entity);
            ConnectionKey.Set(setup.AcquireDataConnection(context));
        }
    }
}
