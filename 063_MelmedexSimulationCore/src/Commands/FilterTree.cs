/*
 * Menu-exposed session command that pairs up, by position, analysis, physics and solver types with
 * downstream ids, turning each row into one filter. It then passes the whole filter set to the
 * mechanical application through the simulation connection found from the addin collection manager
 * reference.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melviren.Simulation.RemoteItf;
using Melmedex.Core.DataModel;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.Commands
{
    [SessionCommand("FilterTree", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Menu)]
    public class FilterTree : CommandHelper
    {
        /// <summary>
        /// The simulation connection 
        /// </summary>
        [Parameter]
        public DataReference AddinCollectionManager;

        /// <summary>
        /// Analysis Types associated with the downstream
        /// </summary>
        [Parameter]
        public List<string> AnalysisTypes;

        /// <summary>
        /// Physics Types associated with the downstream
        /// </summary>
        [Parameter]
        public List<string> PhysicsTypes;

        /// <summary>
        /// Solver Types associated with the downstream
        /// </summary>
        [Parameter]
        public List<string> SolverTypes;

        /// <summary>
        /// Downstream ids, matched by position with the three type lists.
        /// </summary>
        [Parameter]
        public List<uint> DSIds;

        public override void ExecuteCommand(IFullContext context)
        {
            AnalysisFilteringEventArgs args = new AnalysisFilteringEventArgs();

            // The four lists are walked in lockstep and the loop stops as soon as any list runs
            // out, so extra entries in longer lists are dropped; with three analysis types and two
            // ids, only two filters are added.
            IEnumerator<string> analysisTypesEnumerator = AnalysisTypes.GetEnumerator();
            IEnumerator<string> physicsTypesEnumerator = PhysicsTypes.GetEnumerator();
            IEnumerator<string> solverTypesEnumerator = SolverTypes.GetEnumerator();
            IEnumerator<uint> dsIdsEnumerator = DSIds.GetEnumerator();
            while (analysisTypesEnumerator.MoveNext() && physicsTypesEnumerator.MoveNext() && solverTypesEnumerator.MoveNext() && dsIdsEnumerator.MoveNext())
            {
                string analysis = analysisTypesEnumerator.Current;
                string physics = physicsTypesEnumerator.Current;
                string solver = solverTypesEnumerator.Current;
                uint dsid = dsIdsEnumerator.Current;

                args.AddFilter(dsid, analysis, physics, solver);
            }

            // Filtering is applied in a single call, after the loop has added every filter.
            SimulationConnection connection = Addin.GetSimulationConnectionObject(context, AddinCollectionManager);
            connection.MechanicalApplicationApi.FilterAnalysis(args);
        }

        /// <summary>
        /// No checks are made here, so lists of unequal length are not reported.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
