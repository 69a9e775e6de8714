// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>A co-simulation participant of a transient coupled analysis, with its time points and steps.</summary>
    public partial class SystemCouplingTransientCoSimulationParticipant : SystemCouplingCoSimulationParticipant
    {
        public SystemCouplingTransientCoSimulationParticipant(string internalName, string displayText, UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits, List<SystemCouplingRegion> regions, List<SystemCouplingVariable> variables,
            bool couplingIterationsSupported, List<double> times, List<int> steps, DataObjectContainer container)
            : base(internalName, displayText, unitSystem, baseUnits, regions, variables, couplingIterationsSupported, container)
        {
            Times = times;
            Steps = steps;
        }
    }
}
