#pragma warning disable 1591

namespace Melmedex.Simulation.Core.Interfaces
{
    /// <summary>
    /// Provides an adapter interface onto the underlying context.
    /// </summary>
    public interface ILegacyModelSortAdapter 
    {
        bool HasEngineeringData
        {
            get ;
        }
        
        /// <summary>
        /// Type from the legacy model commands; callers read it through this adapter instead of the
        /// underlying context.
        /// </summary>
        Melmedex.Simulation.Core.Commands.legacyModel.modelDetail ModelDetail
        {
            get ;
        }
    }
}
