/*
 * Declares StorageType, an enum with two values: ByEntities and ByComponent.
 */
namespace Melmedex.ACT.FieldEngine.Core
{
    public enum StorageType
    {
        ByEntities,
        ByComponent
    }
}
