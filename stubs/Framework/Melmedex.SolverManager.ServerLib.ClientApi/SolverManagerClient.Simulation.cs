// Stand-in of the host's solver manager client (see README): no solver is registered.
namespace Melmedex.SolverManager.ServerLib.ClientApi
{
    public partial class SolverManagerClient
    {
        public SolverInventory Inventory { get; } = new SolverInventory();
    }
}
