// Missing from the first commit: the layered-section object model the manager and the layer classes build on,
// written from their callers.
using System;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.LayeredSection.Helper;
using Melmedex.EngineeringData.LayeredSection.Interfaces;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>A material laid at an angle.</summary>
    public class Layer : LayeredSectionObject, ILayer
    {
        public Layer(Guid id)
            : base(id)
        {
        }

        public LayeredSectionMaterial Material { get; set; }

        public IDatum Angle { get; set; }

        /// <summary>The same material object at an equal angle.</summary>
        public bool Equals(ILayer other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return ReferenceEquals(Material, other.Material) && Utilities.Equals(Angle, other.Angle);
        }

        protected override bool SameContent(LayeredSectionObject other)
        {
            return Equals((ILayer)other);
        }
    }
}
