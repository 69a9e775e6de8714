/*
 * A composite layer whose material is a Stackup, read through a cast and written straight to the
 * base material.
 */
using System;
using Melmedex.EngineeringData.LayeredSection.Base;
using Melmedex.EngineeringData.LayeredSection.Interfaces;

namespace Melmedex.EngineeringData.LayeredSection
{
    public class StackupLayer : CompositeLayer, IStackupLayer
    {

        #region Constructors

        public StackupLayer(Guid id)
            : base(id)
        {
        }

        #endregion
        new public Stackup Material
        {
            get
            {
                // Throws InvalidCastException if the base material is not a Stackup, and returns
                // null when it is null.
                return (Stackup)base.Material;
            }
            set
            {
                base.Material = value;
            }
        }
    }
}
