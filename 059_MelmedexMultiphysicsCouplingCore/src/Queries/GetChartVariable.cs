/*
 * Finds which of a convergence chart's variable references points at a chart variable with a given
 * qualified name, and returns that reference or null. The chart is resolved from its reference
 * first. Each variable is then bound and compared while a read lock on the chart's container is
 * held.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "ConvergenceChart", "GetChartVariable")]
    [Query("GetChartVariable", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Public)]
    public class GetChartVariable : IQuery
    {
        [Parameter]
        public DataReference ConvergenceChart;
        /// <summary>
        /// Callers may still pass this value under the older parameter name "Name".
        /// </summary>
        [Parameter(DeprecatedAlias = "Name")]
        public string QualifiedName;
        [Parameter(IsReturnValue= true)]
        public Output<DataReference> Variable;

        public void Execute(IQueryContext context)
        {
            var convergenceChart = QueryHelper.GetDataObjectFromReference<ConvergenceChartEntity>(context, ConvergenceChart);

            using (((IReadLockContainer)context).ContainerReadLock(ConvergenceChart.Container))
            {
                //For all chart variable references under the convergence chart
                foreach(DataReference variable in convergenceChart.Variables)
                {
                    //Bind and check if the name is the same
                    ChartVariableEntity chartVariable = context.Project.TryBind<ChartVariableEntity>(variable);
                    // String == compares ordinally and case-sensitively, so names differing only
                    // in case do not match.
                    if(QualifiedName == chartVariable.QualifiedName)
                    {
                        Variable.SetIfNotNull(variable);
                        // Returning here skips the null assignment below, so with duplicate names
                        // the first listed variable wins.
                        return;
                    }
                }
            }
            //If nothing is found, set to null.
            Variable.SetIfNotNull(null);
        }
    }
}
