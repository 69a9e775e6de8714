// Stand-in of the host's solver manager library (see README).
namespace Melmedex.SolverManager.ServerLib
{
    public partial interface ISolverManager
    {
        /// <summary>The solvers registered with the manager.</summary>
        SolverInventory Inventory { get; }
    }

    /// <summary>The solvers registered with the solver manager, by their registry names.</summary>
    public class SolverInventory
    {
        private readonly System.Collections.Generic.HashSet<string> proxies = new System.Collections.Generic.HashSet<string>();

        public bool ContainsProxy(string registryName)
        {
            return proxies.Contains(registryName);
        }
    }
}
