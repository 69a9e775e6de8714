// Missing from the first commit: the layered-section object model the manager and the layer classes build on,
// written from their callers.
using System;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>A laminate laid at an angle.</summary>
    public class LaminateLayer : CompositeLayer
    {
        public LaminateLayer(Guid id)
            : base(id)
        {
        }

        new public Laminate Material
        {
            get { return (Laminate)base.Material; }
            set { base.Material = value; }
        }
    }
}
