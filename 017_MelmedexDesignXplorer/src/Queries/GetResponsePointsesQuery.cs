using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// @addin DesignXplorerApplication
    using ExposureLevel = Melmedex.Core.DataSpecs.ExposureLevel;

    /// <summary>
    /// Get the DataReferences of the ResponsePoints. 
    /// </summary> 
    /// <example>
    /// <para>
    /// The following example shows how to retrieve the response points of a response surface model. 
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="RSO")
    ///     container = system1.GetContainer(ComponentName="Response Surface")
    ///     model = container.GetModel()
    ///     responsePoints = model.GetResponsePoints()
    /// </code>
    /// </example>
    [Query("GetResponsePoints", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Automation)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface",
        "ResponseSurfaceModel", "GetResponsePoints")]
    public partial class GetResponsePointsesQuery : GetPointsBaseQuery, IQuery
    {
        /// <summary>Runs the query in the calling context (callers name the query).</summary>
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Model)
        {
            var output = new Output<DataReferenceSet>();
            new GetResponsePointsesQuery { Model = Model, ResponsePoints = output }.Execute(context);
            return output.Get();
        }

        /// <summary>
        /// Parent ResponseSurface model
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// @rename_return responsePoints
        /// <summary>
        /// The DataReferences of the ResponsePoints
        /// </summary>
        [ReturnVariable]
        public Output<DataReferenceSet> ResponsePoints;

        /// <summary>
        /// Runs the query for the model given in Model and sets ResponsePoints only when a result
        /// comes back. The lookup itself is done by DoExecute in the base query.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // The string names the kind of point to collect from the model, so it must match the
            // type name of the response point data objects.
            DataReferenceSet outputResponsePoints = DoExecute(context, Model, "ResponsePoint");
            // When DoExecute returns null the output is left unset, so the script gets no response
            // point set at all rather than an empty one.
            Output.SetIfNotNull(ResponsePoints, outputResponsePoints);
        }
    }
}
