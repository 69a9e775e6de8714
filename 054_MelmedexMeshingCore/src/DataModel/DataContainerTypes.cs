/*
 * Holds container type identifiers, such as ModelContainerType, which GetModelReference compares
 * with project container types, and InvalidId, the sentinel for ids.
 */
namespace Melmedex.Meshing.Core.DataModel
{
    public class DataContainerTypes
    {
        public const string BaseSimulationContainerType = "Melmedex.Meshing.Core.Addin";
        public const string GeometryContainerType = "Melmedex.DesignModeler.Core.Addin:Geometry";
        public const string ModelContainerType = "Melmedex.Meshing.Core.Addin:SimulationModel";
    }

    public class IdConstants
    {
        // Id values
        public const int InvalidId = -1;
    }
}
