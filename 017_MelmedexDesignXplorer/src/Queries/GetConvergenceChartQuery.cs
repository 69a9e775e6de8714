using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Query to return the chart reference for a given model and chart name. 
    /// </summary>
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetConvergenceChart")]
    [Query("GetConvergenceChart", Namespace = "Parameters", Exposure = ExposureLevel.Programmatic)]
    public class GetConvergenceChartQuery : IQuery
    {
        /// <summary>
        /// Model DataReference.
        /// </summary>
        [Parameter]
        public DataReference Model;
            
        /// <summary>
        /// The DataReference of the chart.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "convergencechart")]
        public Output<DataReference> ConvergenceChart;
        /// <summary>
        /// This method is used to execute the query.
        /// </summary>
        /// <param name="context">The context.</param>
        public void Execute(IQueryContext context)
        {
            // A Model that does not bind as an optimization model leaves ConvergenceChart unset
            // rather than failing.
            var optimization = context.Project.TryBind<OptimizationModelDataObject>(Model);
            if (optimization != null)
            {
                DataReference method;

                // The Method property is read under the container's read lock, released before the
                // method is bound.
                using (CurrentContext.AsQueryContext.ContainerReadLock(Model.Container))
                {
                    method = (DataReference)CurrentContext.AsQueryContext.Project.GetProperty(Model, "Method");
                }

                // The Method reference is bound as an optimization method feature, so the chart
                // comes from whichever method the model currently uses.
                var optimization2 = context.Project.TryBind<IOptimizationMethodFeature>(method);

                if (optimization2 != null)
                {
                    var result = optimization2.GetConvergenceChart();

                    // ConvergenceChart is set only for a non-null chart.
                    ConvergenceChart.SetIfNotNull(result);
                }
            }
        }
    }
}
