// Missing from the first commit: the layered-section object model the manager and the layer classes build on,
// written from their callers.
using Melmedex.EngineeringData.LayeredSection.Interfaces;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>A layer a laminate can hold: a fabric layer or a stackup layer.</summary>
    public interface IStackupLayer : ILayer
    {
    }
}
