
namespace Melmedex.EngineeringData.LayeredSection.Interfaces
{
    /// <summary>
    /// Should be supported by layer that can have a Fabric material type.
    /// </summary>
    public interface IFabricLayer : ILayer
    {
      /// <summary>
        /// Fabric material of the layer
        /// </summary>
        Fabric Material { get; }
    }
}
