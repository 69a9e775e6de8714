using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    #region GetPointState

    /// <summary>
    /// Returns the state of the entity for the specified source of output values.
    /// A different state is available for each source of output values.
    /// </summary> 
    /// <example>
    /// <para>
    /// The following example shows how to check the state of the Simulation's source of the output values of a CandidatePoint entity.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="RSO")
    ///     container = system1.GetContainer(ComponentName="Optimization")
    ///     model = container.GetModel()
    ///     candidatePoint = model.GetCandidatePoint(Name="CandidatePoint 1")
    ///     state = candidatePoint.GetState(Source="Simulation")
    /// </code>
    /// </example>
    [Query("GetPointState", Exposure = ExposureLevel.Specialized, Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CustomCandidatePoint", "GetState")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Evaluate", "CandidatePoint", "GetState")]
    public class GetPointStateQuery : IQuery
    {
        /// <summary>
        /// Point to query.
        /// </summary>
        [Parameter]
        public DataReference Point;
        /// <summary>
        /// Source of output values to query for.
        /// </summary>
        [Parameter(IsOptional = true, Default = OutputSource.Simulation, DeprecatedAlias = "Nature")]
        public OutputSource Source;
        /// <summary>
        /// State for the specified nature of output values.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<UpdatableEntityState> State;

        /// <summary>
        /// Method called to perform the command.
        /// </summary>
        /// <param name="context">Used to access objects in the server-side data model.</param>
        public void Execute(IQueryContext context)
        {
            // OutOfDate is set first so every early exit, whether the point is dead or does not
            // bind to a PointDataObject, still reports OutOfDate.
            Output.SetIfNotNull(State, UpdatableEntityState.OutOfDate);
            // A point that no longer exists is reported as out of date rather than raising an
            // error.
            if (!Point.IsAlive)
                return;
            // TryBind returns null when the reference does not resolve to a PointDataObject; the
            // default OutOfDate state then stands.
            var sourcedValues = context.Project.TryBind<PointDataObject>(Point);
            if (sourcedValues != null)
            {
                // Each source of output values carries its own state, so the answer depends on
                // Source, which defaults to Simulation.
                var valueState = sourcedValues.GetOutputValuesState(Source);
                // NotApplicable is reported to scripts as OutOfDate, so callers only see states
                // other than NotApplicable.
                Output.SetIfNotNull(State, valueState == UpdatableEntityState.NotApplicable ?
                    UpdatableEntityState.OutOfDate :
                    valueState);
            }
        }
    }

    #endregion
}
