/*
 * Resolves the participant reference to its coupling participant, then, under a read lock on that
 * participant's container, collects references to its regions and returns them as a set. Only
 * regions that pass a topology validity check are included, and the rest are dropped without
 * notice.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    /// <summary>
    ///  Returns the collection of coupling regions in a participant.
    /// </summary>
    [Query("GetRegions", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Automation)]
    [DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "SystemCouplingParticipant", "GetRegions")]
    public class GetRegions : IQuery
    {
        /// <param name="Participant">System coupling participant.</param>
        [Parameter]
        public DataReference Participant;

        /// <param name="Regions">A collection of the regions in the container.</param>
        [Parameter(IsReturnValue = true)]
        public Output<DataReferenceSet> Regions;

        public void Execute(IQueryContext context)
        {
            SystemCouplingParticipant participant = QueryHelper.GetDataObjectFromReference<SystemCouplingParticipant>(context, Participant);
            var regions = new List<DataReference>();

            // The participant's region collection is walked while this lock is held, and the using
            // block releases the lock before the result is built.
            using (((IReadLockContainer)context).ContainerReadLock(Participant.Container))
            {
                foreach (SystemCouplingRegion region in participant.Regions)
                {
                    // Regions that fail this check are skipped, so the returned set can be empty
                    // even when the participant has regions.
                    if (Utilities.IsValidTopology(region))
                    {
                        regions.Add(region.GetDataReference());
                    }
                }
            }

            Output.SetIfNotNull(Regions, new DataReferenceSet(regions));
        }
    }
}
