// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    /// <summary>A coupling participant whose data comes from a file instead of a running solver.</summary>
    public abstract partial class SystemCouplingStaticDataParticipant : DataObject
    {
        protected SystemCouplingStaticDataParticipant(string internalName, string displayText, UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits, List<SystemCouplingRegion> regions, List<SystemCouplingVariable> variables,
            DataReference file, StaticDataTypeEnumeration staticDataType, DataObjectContainer container)
            : base(internalName, container)
        {
            InternalName = internalName;
            DisplayText = displayText;
            UnitSystem = unitSystem;
            BaseUnits = baseUnits;
            Regions = regions;
            Variables = variables;
            File = file;
            StaticDataType = staticDataType;
        }

        public string InternalName { get; private set; }
        public string DisplayText { get; set; }
        public UnitSystemType UnitSystem { get; set; }
        public UnitSystemBaseUnitsType BaseUnits { get; set; }
        public List<SystemCouplingRegion> Regions { get; private set; }
        public List<SystemCouplingVariable> Variables { get; private set; }
        public DataReference File { get; set; }
        public StaticDataTypeEnumeration StaticDataType { get; set; }
    }
}
