using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

/// <summary>
/// Returns the intermediate result files output controls from a system coupling setup container.
/// Renamed from ResultFiles to RestartData to avoid confusion for MAPDL users.
/// </summary>
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    // The query is published as GetResultFilesOutputControls, with the older
    // GetIntermediateResultFilesOutputControls kept as a deprecated alias, so scripts using either
    // name still resolve here.
    [Query("GetResultFilesOutputControls", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Stable, DeprecatedAlias = "GetIntermediateResultFilesOutputControls")]
#pragma warning disable 0436
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "GetIntermediateRestartDataOutputControls")]
#pragma warning restore 0436
    public partial class GetIntermediateRestartDataOutputControls : IQuery
    {
        /// <summary>
        /// System coupling setup container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Data reference of the intermediate result files output controls in the container.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> IntermediateResultFilesOutputControls;

        public void Execute(IQueryContext context)
        {
            // Validation runs first so an invalid container argument is rejected before any lookup
            // is attempted.
            QueryHelper.ValidateContainerArgument(Container);
            // The data name stays "IntermediateResultFilesOutputControls" even though the
            // journaling name says RestartData; only the public names changed.
            Output.SetIfNotNull(IntermediateResultFilesOutputControls, QueryHelper.GetDataReferenceFromContainer(context, Container, "IntermediateResultFilesOutputControls"));
        }
    }
}
