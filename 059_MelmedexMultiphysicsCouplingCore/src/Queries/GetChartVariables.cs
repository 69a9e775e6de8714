using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.Scripting;

using Melmedex.Core.Units;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    /// <summary>
    /// <para>
    /// Returns the collection of chart variables for a given convergence chart
    /// </para>
    /// </summary>
    [Query("GetChartVariables", Namespace="MultiphysicsCoupling", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.None)]
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "ConvergenceChart", "GetChartVariables")]
    public class GetChartVariables : IQuery
    {
        /// <summary>
        /// <para>
        /// Convergence Chart
        /// </para>
        /// </summary>
		[Parameter()]
        public DataReference ConvergenceChart;

        /// <summary>
        /// <para>
        /// A collection of the variables in the chart.
        /// </para>
        /// </summary>
        [Parameter(IsReturnValue=true)]
        public Output<DataReferenceSet> Variables;

        /// <summary>
        /// <para>
        /// Executes the query.
        /// </para>
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // The chart's "Variables" property is read through the generic entity-property query
            // and cast to DataReferenceSet, so a value of any other type makes the cast throw.
            // SetIfNotNull leaves the Variables output unset when the read returns null, so
            // callers must allow for an unset return value.
            Variables.SetIfNotNull((DataReferenceSet)GetEntityPropertyQuery.InvokeAndWait(context, ConvergenceChart, "Variables"));
        }
    }
}
