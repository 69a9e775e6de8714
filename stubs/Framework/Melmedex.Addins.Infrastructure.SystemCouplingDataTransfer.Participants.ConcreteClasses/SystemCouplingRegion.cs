// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>A coupling region: the variables it sends (outputs) and receives (inputs), by name.</summary>
    public partial class SystemCouplingRegion : DataObject
    {
        public SystemCouplingRegion(string internalName, string displayText, TopologyType topology,
            List<SystemCouplingVariable> outputVariables, List<SystemCouplingVariable> inputVariables, DataObjectContainer container)
            : base(internalName, container)
        {
            InternalName = internalName;
            DisplayText = displayText;
            Topology = topology;
            OutputVariableNames = outputVariables.Select(v => v.InternalName).ToList();
            InputVariableNames = inputVariables.Select(v => v.InternalName).ToList();
        }

        public string InternalName { get; private set; }
        public string DisplayText { get; set; }
        public TopologyType Topology { get; set; }
        public List<string> OutputVariableNames { get; set; }
        public List<string> InputVariableNames { get; set; }
    }
}
