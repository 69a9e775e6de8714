using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Simulation.Core.Commands
{
    // Missing from the first commit: the arguments the Simulation cells' data connections are acquired with
    // (written from AcquireSimulationGeneratedMeshConnectionCommand, AcquireSimulationSolutionConnectionCommand and
    // the data objects that read them).

    /// <summary>A connection to a setup's generated mesh, by the data type asked for.</summary>
    public class SimGeneratedMeshTransferDataArgs : ITransferDataArgs
    {
        public string DataType;
    }

    /// <summary>A connection to a solution's data, by data type, with the prerequisites the consumer also needs.</summary>
    public class SimSolutionTransferDataArgs : ITransferDataArgs
    {
        public string DataType;
        public List<string> AdditionalPrerequisites;
    }
}
