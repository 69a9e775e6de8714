// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>A co-simulation participant of a steady coupled analysis.</summary>
    public partial class SystemCouplingSteadyCoSimulationParticipant : SystemCouplingCoSimulationParticipant
    {
        public SystemCouplingSteadyCoSimulationParticipant(string internalName, string displayText, UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits, List<SystemCouplingRegion> regions, List<SystemCouplingVariable> variables,
            bool couplingIterationsSupported, DataObjectContainer container)
            : base(internalName, displayText, unitSystem, baseUnits, regions, variables, couplingIterationsSupported, container)
        {
        }
    }
}
