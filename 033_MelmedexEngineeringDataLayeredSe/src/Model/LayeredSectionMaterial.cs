// Missing from the first commit: the layered-section object model the manager and the layer classes build on,
// written from their callers.
using System;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>What a layer is made of: a fabric, a stackup or a laminate.</summary>
    public abstract class LayeredSectionMaterial : LayeredSectionObject
    {
        protected LayeredSectionMaterial(Guid id)
            : base(id)
        {
        }
    }
}
