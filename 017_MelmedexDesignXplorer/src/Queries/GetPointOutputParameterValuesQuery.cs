using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

using Melmedex.Utilities.Collections;

using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Get the values of the output parameters for the specified source of output values.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to retrieve a candidate point and then extract its output parameter values.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="DOP")
    ///     container = system1.GetContainer(ComponentName="Optimization")
    ///     model = container.GetModel()
    ///     candidatePoint = model.GetCandidatePoint(Name="CandidatePoint 1")
    ///     responseSurfaceOutputValues = candidatePoint.GetOutputValues(Source="ResponseSurface")
    ///     simulationOutputValues = candidatePoint.GetOutputValues(Source="Simulation")
    /// </code>
    /// </example>
    [Query("GetPointOutputParameterValues", Namespace = "Parameters", Exposure = ExposureLevel.Public)]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CandidatePoint", "GetOutputValues")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CustomCandidatePoint", "GetOutputValues")]
    public class GetPointOutputParameterValuesQuery : IQuery
    {
        /// <summary>
        /// Point to query.
        /// </summary>
        [Parameter]
        public DataReference Point;

        /// <summary>
        /// The source of the output values to return.
        /// </summary>
        [Parameter(IsOptional = true, Default = OutputSource.Simulation, DeprecatedAlias = "Nature")]
        public OutputSource Source;

        /// <summary>
        /// The type of parameter value to return.
        /// </summary>
        [Parameter(IsOptional = true, Default = ParameterValueType.ActualValue)]
        public ParameterValueType ValueType;

        /// <summary>
        /// The dictionary of the output parameter values.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "outputParameterValues")]
        public Output<ReadOnlyDictionary<DataReference, object>> OutputParameterValues;

        /// <summary>
        /// Runs the query. The result is either null or the point's values for the requested Source
        /// and ValueType.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Clear the output first so every early exit (dead reference, unbound point) returns
            // null rather than a value left from an earlier run.
            OutputParameterValues.SetIfNotNull(null);

            // A reference that is no longer alive is not bound or locked.
            if (!Point.IsAlive)
            {
                return;
            }

            // Binding and reading happen under the container's read lock so the point's outputs
            // are not read while the container is being changed; the lock is released when the
            // using block ends, even on exceptions.
            using (context.ContainerReadLock(Point.Container))
            {
                // TryBind yields null when the reference does not resolve to a PointDataObject, in
                // which case the output stays null.
                PointDataObject point = context.Project.TryBind<PointDataObject>(Point);

                if (point != null)
                {
                    ReadOnlyDictionary<DataReference, object> result = point.GetOutputParameterValues(Source, ValueType);

                    OutputParameterValues.SetIfNotNull(result);
                }
            }
        }
    }
}
