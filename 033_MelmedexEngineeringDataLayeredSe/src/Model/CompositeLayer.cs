// Missing from the first commit: the layered-section object model the manager and the layer classes build on,
// written from their callers.
using System;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>A layer made of a layer collection (a stackup or a laminate).</summary>
    public class CompositeLayer : Layer
    {
        public CompositeLayer(Guid id)
            : base(id)
        {
        }
    }
}
