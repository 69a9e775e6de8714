// Stand-in of Melviren.IPC.Remoting (outside code): the Simulation add-in tells the connection how its client runs.
namespace Melviren.IPC.Remoting.Server
{
    public partial interface IServerToClientConnection
    {
        /// <summary>The client runs with its window.</summary>
        void SetClientUI();

        /// <summary>The client runs without its window.</summary>
        void SetClientBatch();
    }

    public partial class ServerToClientConnection
    {
        public void SetClientUI()
        {
            _batch = false;
        }

        public void SetClientBatch()
        {
            _batch = true;
        }
    }
}
