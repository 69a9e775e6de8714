// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    public partial class SystemCouplingRegion
    {
        /// <summary>A coupling region given the names of the variables it sends and receives.</summary>
        public SystemCouplingRegion(string internalName, string displayText, TopologyType topology,
            List<string> outputVariableNames, List<string> inputVariableNames, DataObjectContainer container)
            : base(internalName, container)
        {
            InternalName = internalName;
            DisplayText = displayText;
            Topology = topology;
            OutputVariableNames = new List<string>(outputVariableNames);
            InputVariableNames = new List<string>(inputVariableNames);
        }
    }
}
