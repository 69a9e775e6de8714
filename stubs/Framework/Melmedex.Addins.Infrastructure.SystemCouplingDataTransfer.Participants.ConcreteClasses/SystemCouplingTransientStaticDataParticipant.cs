// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>A static data participant of a transient coupling analysis.</summary>
    public partial class SystemCouplingTransientStaticDataParticipant : SystemCouplingStaticDataParticipant
    {
        public SystemCouplingTransientStaticDataParticipant(string internalName, string displayText, UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits, List<SystemCouplingRegion> regions, List<SystemCouplingVariable> variables,
            DataReference file, StaticDataTypeEnumeration staticDataType, DataObjectContainer container)
            : base(internalName, displayText, unitSystem, baseUnits, regions, variables, file, staticDataType, container)
        {
        }
    }
}
