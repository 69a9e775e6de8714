/*
 * Returns a model component's CDB import settings by handing its container to the
 * GetMeshConversionOptions query and exposing the data reference that query yields.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Queries
{

    [Query("GetCDBImportSettings", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Visible)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "GetCDBImportSettings")]
    public class GetCDBImportSettings : IQuery
    {
        /// <summary>Data Container for a Model component.</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>The Data Entity containing settings for this component.</summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        public void Execute(IQueryContext context)
        {
            // The call blocks until the inner query finishes; its result is stored unchecked.
            DataEntity.Set(GetMeshConversionOptions.InvokeAndWait(context, Container));
        }
    }
}
