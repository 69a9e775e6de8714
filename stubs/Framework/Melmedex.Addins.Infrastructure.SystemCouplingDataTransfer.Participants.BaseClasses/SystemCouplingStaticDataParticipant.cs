// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    /// <summary>A coupling participant whose data comes from a file instead of a running solver.</summary>
    public abstract partial class SystemCouplingStaticDataParticipant : SystemCouplingParticipant
    {
        protected SystemCouplingStaticDataParticipant(string internalName, string displayText, UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits, List<SystemCouplingRegion> regions, List<SystemCouplingVariable> variables,
            DataReference file, StaticDataTypeEnumeration staticDataType, DataObjectContainer container)
            : base(internalName, displayText, unitSystem, baseUnits, regions, variables, container)
        {
            File = file;
            StaticDataType = staticDataType;
        }

        public DataReference File { get; set; }
        public DataReference ResultsFile { get { return File; } }
        public StaticDataTypeEnumeration StaticDataType { get; set; }
    }
}
