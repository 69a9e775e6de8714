using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.LayeredSection.Interfaces
{
    /// <summary>
    /// Should be supported by all layer objects
    /// </summary>
    public interface ILayer
    {
        /// <summary>
        /// Material that described lamina
        /// </summary>
        LayeredSectionMaterial Material { get; }

        /// <summary>
        /// Orthotropic angles, in degrees
        /// measured from x axis of laminate material
        /// </summary>
        IDatum Angle { get; set; }

        /// <summary>
        /// Implementers define layer equality; Utilities.Equals relies on it for list comparison.
        /// </summary>
        bool Equals(ILayer other);
    }
}
