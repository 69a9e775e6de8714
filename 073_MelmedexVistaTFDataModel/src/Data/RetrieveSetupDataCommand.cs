/*
 * Binds the Entity reference to a Setup in the context's project, asks it for data with
 * ConnectionKey, and hands the resulting reference back through Data.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    /// Retrieve setup data command
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup", "VistaTFSetup", "RetrieveData")]
    [Command(Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private, Namespace = "Turbo")]
    public partial class RetrieveSetupDataCommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public Guid ConnectionKey;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Data;

        public void Execute(IFullContext context)
        {
            Setup setup = context.Project.Bind<Setup>(this.Entity);
            DataReference result = setup.RetrieveSetupData(context, this.ConnectionKey);
            // Data is the parameter marked as the return value, so setting it is how the caller
            // receives the result.
            this.Data.Set(result);
        }
    }
}
