/*
 * A layer with a midplane offset and a publicly settable material, whose equality adds the offset
 * to the base layer comparison.
 */
using System;
using Melmedex.EngineeringData.LayeredSection.Base;
using Melmedex.EngineeringData.LayeredSection.Interfaces;

namespace Melmedex.EngineeringData.LayeredSection
{
    public class Ply : Layer
    {
        #region Properties

        /// <summary>
        /// Offset from the midplane
        /// </summary>
        public double Offset { get; set; }

        /// <inheritdoc />
        public new LayeredSectionMaterial Material
        {
            // Both accessors forward to the base member, so reads through Layer or Ply return the
            // same material.
            get { return base.Material; }
            set { base.Material = value; }
        }
        #endregion
        #region Constructors

        public Ply(Guid id)
            : base(id)
        {
        }

        #endregion

        #region IEquatable
        /// <inheritdoc />
        public bool Equals(Ply other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // double.Equals is exact, so offsets of 0.1 and 0.1000001 differ, while NaN does equal
            // NaN.
            return base.Equals(other) && other.Offset.Equals(Offset);
        }
        #endregion
    }
}
