// Missing from the first commit: marks a connection's editor as being hidden, as the Meshing add-in (054) does.
using System;
using Melmedex.Simulation.Core.DataModel;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Marks a connection's editor as being hidden for as long as the helper lives.
    /// </summary>
    internal sealed class HideInProgressHelper : IDisposable
    {
        private readonly SimulationConnection connection;

        public HideInProgressHelper(SimulationConnection connection)
        {
            this.connection = connection;
            connection.HideInProgress = true;
        }

        public void Dispose()
        {
            connection.HideInProgress = false;
        }
    }
}
