using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Interface for SelExtAPI with an selection manager
    /// </summary>
    public interface ISelExtAPI<SelMgr>
    {
        /// <summary>
        /// Returns a reference to the selection manager
        /// </summary>
        [Published]
        SelMgr SelectionManager { get; }
    }
}
