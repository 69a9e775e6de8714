// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    /// <summary>A participant that runs its solver alongside the others during the coupled analysis.</summary>
    public abstract partial class SystemCouplingCoSimulationParticipant : SystemCouplingParticipant
    {
        protected SystemCouplingCoSimulationParticipant(string internalName, string displayText, UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits, List<SystemCouplingRegion> regions, List<SystemCouplingVariable> variables,
            bool couplingIterationsSupported, DataObjectContainer container)
            : base(internalName, displayText, unitSystem, baseUnits, regions, variables, container)
        {
            CouplingIterationsSupported = couplingIterationsSupported;
        }

        public bool CouplingIterationsSupported { get; set; }
    }
}
