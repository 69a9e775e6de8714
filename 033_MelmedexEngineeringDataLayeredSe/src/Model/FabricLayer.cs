// Missing from the first commit: the layered-section object model the manager and the layer classes build on,
// written from their callers.
using System;
using Melmedex.EngineeringData.LayeredSection.Interfaces;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>A fabric laid at an angle.</summary>
    public class FabricLayer : Layer, IFabricLayer, IStackupLayer
    {
        public FabricLayer(Guid id)
            : base(id)
        {
        }

        new public Fabric Material
        {
            get { return (Fabric)base.Material; }
            set { base.Material = value; }
        }
    }
}
