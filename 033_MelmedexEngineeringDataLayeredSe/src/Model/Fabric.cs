// Missing from the first commit: the layered-section object model the manager and the layer classes build on,
// written from their callers.
using System;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.LayeredSection.Helper;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>A material of some thickness.</summary>
    public class Fabric : LayeredSectionMaterial
    {
        public Fabric(Guid id)
            : base(id)
        {
        }

        public Guid MaterialId { get; set; }

        public IDatum Thickness { get; set; }

        protected override bool SameContent(LayeredSectionObject other)
        {
            Fabric fabric = (Fabric)other;
            return MaterialId == fabric.MaterialId && Utilities.Equals(Thickness, fabric.Thickness);
        }
    }
}
