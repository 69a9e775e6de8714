// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    /// <summary>A solver or data source taking part in a coupled analysis: its regions and variables.</summary>
    public abstract partial class SystemCouplingParticipant : DataObject
    {
        protected SystemCouplingParticipant(string internalName, string displayText, UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits, List<SystemCouplingRegion> regions, List<SystemCouplingVariable> variables,
            DataObjectContainer container)
            : base(internalName, container)
        {
            InternalName = internalName;
            DisplayText = displayText;
            UnitSystem = unitSystem;
            BaseUnits = baseUnits;
            Regions = regions;
            Variables = variables;
            VariableReferences = new DataReferenceSet(variables.Select(v => v.GetDataReference()));
            RegionReferences = new DataReferenceSet(regions.Select(r => r.GetDataReference()));
            SupportsRestarts = true;
        }

        public string InternalName { get; private set; }
        public string DisplayText { get; set; }
        public UnitSystemType UnitSystem { get; set; }
        public UnitSystemBaseUnitsType BaseUnits { get; set; }
        public List<SystemCouplingRegion> Regions { get; private set; }
        public List<SystemCouplingVariable> Variables { get; private set; }
        public DataReferenceSet VariableReferences { get; set; }
        public DataReferenceSet RegionReferences { get; set; }
        public string SolverName { get; set; }
        public bool SupportsRestarts { get; set; }
        public List<double> Times { get; set; }
        public List<int> Steps { get; set; }
    }
}
