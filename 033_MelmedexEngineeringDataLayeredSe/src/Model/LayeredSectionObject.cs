// Missing from the first commit: the layered-section object model the manager and the layer classes build on,
// written from their callers.
using System;

namespace Melmedex.EngineeringData.LayeredSection
{
    /// <summary>A shared object of the layered-section model: its id, and how many users share it.</summary>
    public abstract class LayeredSectionObject
    {
        protected LayeredSectionObject(Guid id)
        {
            Id = id;
            InstanceCount = 1;
        }

        public Guid Id { get; private set; }

        public int InstanceCount { get; set; }

        /// <summary>True when both describe the same thing (their ids aside); the manager shares such objects.</summary>
        public static bool Equals(LayeredSectionObject left, LayeredSectionObject right)
        {
            if (ReferenceEquals(left, right)) return true;
            if (ReferenceEquals(null, left) || ReferenceEquals(null, right)) return false;
            return left.GetType() == right.GetType() && left.SameContent(right);
        }

        protected abstract bool SameContent(LayeredSectionObject other);
    }
}
