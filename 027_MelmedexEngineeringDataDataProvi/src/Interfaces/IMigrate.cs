/*
 * Contract for migrating one material's data using a master material.
 */
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataProvider.Interfaces
{
    public interface IMigrate
    {
        void MigrateMaterial(IMaterial material, IMaterial masterMaterial);
    }
}
