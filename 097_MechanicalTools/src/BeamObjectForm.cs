/*
 * Models beam cross sections as read-only quantity views over an IBeamSection, with an abstract
 * base that holds the wrapped section and the unit constants and one subclass per shape. The
 * dimension getters of the circular, rectangular, tube and channel sections, and CrossSectionArea,
 * read a value by index from the section's Input or Summary dependents in the MKS system. Each
 * pairs that value with the MKS consistent unit string for its category. Values are fetched again
 * on every access; the only stored value is the radius of a CircularSection built from a bare
 * Quantity.
 */
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.MelvirenMaterial;
using Melmedex.Common.Interop.WBUnitTypes;
using Melmedex.Core.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MechanicalTools
{
    public abstract class BeamSection
    {
        /// <summary>
        /// Every read passes this MKS system both to get_Value and to ConsistentUnitString, so a
        /// quantity's number and its unit string come from the same system.
        /// </summary>
        protected const WBUnitSystemType dsUnit = WBUnitSystemType.MKS;
        protected const WBUnitCategoryType Lengthunitcategory = WBUnitCategoryType.Length;
        protected const WBUnitCategoryType MassMomentAreacategory = WBUnitCategoryType.Torque;
        protected const WBUnitCategoryType Areaunitcategory = WBUnitCategoryType.Area;
        protected const WBUnitCategoryType Warpingunitcategory = WBUnitCategoryType.AcceleratedForce;
        protected const WBUnitCategoryType Torsionunitcategory = WBUnitCategoryType.Torque;
        /// <summary>
        /// Null for a CircularSection built from a radius alone, and InternalObject then returns
        /// null.
        /// </summary>
        protected IBeamSection _wbsection;
        internal BeamSection(IBeamSection wbsection)
        {
            _wbsection = wbsection;
        }

        /// <summary>
        /// Leaves _wbsection null; the radius-only CircularSection constructor relies on this.
        /// </summary>
        internal BeamSection()
        {
        }

        public object InternalObject
        {
            get
            {
                return _wbsection;
            }
        }

        public Quantity CrossSectionArea
        {
            get
            {
                // Area comes from the Summary dependents rather than Input, at index 2, with the
                // MKS consistent area unit.
                string value = UnitsLayer.ConsistentUnitString(dsUnit, Areaunitcategory);
                return new Quantity(_wbsection.Summary.Dependents[2].get_Value(1, dsUnit, false), value);
            }
        }
    }

    public class CircularSection : BeamSection, ICircularSection
    {
        private Quantity _radius;
        public CircularSection(IBeamSection wbsection) : base(wbsection)
        {
            // The stored radius is labelled "m" here, but the Radius getter rebuilds the value
            // from the section whenever one is wrapped, so this field is returned only when
            // _wbsection is null.
            _radius = new Quantity(_wbsection.Input.Dependents[2].get_Value(1, dsUnit,false), "m");
        }

        public CircularSection(Quantity radius)
        {
            _radius = radius;
        }

        public BeamSectionTypeEnum SectionType
        {
            get
            {
                return BeamSectionTypeEnum.Circular;
            }
        }

        public Quantity Radius
        {
            get
            {
                // Example: a section built from a 0.05 Quantity in mm returns that quantity
                // unchanged, while a wrapped section rereads Input dependent 2 in MKS on each
                // call.
                if (_wbsection != null)
                {
                    string value = UnitsLayer.ConsistentUnitString(dsUnit, Lengthunitcategory);
                    return new Quantity(_wbsection.Input.Dependents[2].get_Value(1, dsUnit, false), value);
                }
                return _radius;
            }
        }
    }

    public class RectangularSection : BeamSection, IRectangularSection
    {
        public RectangularSection(IBeamSection wbsection) : base(wbsection)
        {
        }

        public BeamSectionTypeEnum SectionType
        {
            get
            {
                return BeamSectionTypeEnum.Rectangular;
            }
        }

        /// <summary>
        /// Height and Width read Input dependents 3 and 2 and are converted the same way as the
        /// circular radius.
        /// </summary>
        public Quantity Height
        {
            get
            {
                string value = UnitsLayer.ConsistentUnitString(dsUnit, Lengthunitcategory);
                return new Quantity(_wbsection.Input.Dependents[3].get_Value(1, dsUnit, false), value);
            }
        }

        public Quantity Width
        {
            get
            {
                string value = UnitsLayer.ConsistentUnitString(dsUnit, Lengthunitcategory);
                return new Quantity(_wbsection.Input.Dependents[2].get_Value(1, dsUnit,false), value);
            }
        }
    }

    public class QuadrilateralSection : BeamSection, IQuadrilateralSection
    {
        public QuadrilateralSection(IBeamSection wbsection) : base(wbsection)
        {
        }

        public BeamSectionTypeEnum SectionType
        {
            get
            {
                return BeamSectionTypeEnum.Quadrilateral;
            }
        }

        public Quantity[] Abscissa
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public Quantity[] Ordinate
        {
            get
            {
                throw new NotImplementedException();
            }
        }
    }

    public class TubeShapedSection : BeamSection, ITubeShapedSection
    {
        public TubeShapedSection(IBeamSection wbsection) : base(wbsection)
        {
        }

        public BeamSectionTypeEnum SectionType
        {
            get
            {
                return BeamSectionTypeEnum.TubeShaped;
            }
        }

        /// <summary>
        /// Inner and outer radii come from Input dependents 2 and 3 and are converted again on
        /// every access.
        /// </summary>
        public Quantity InnerRadius
        {
            get
            {
                string value = UnitsLayer.ConsistentUnitString(dsUnit, Lengthunitcategory);
                return new Quantity(_wbsection.Input.Dependents[2].get_Value(1, dsUnit , false), value);
            }
        }

        public Quantity OuterRadius
        {
            get
            {
                string value = UnitsLayer.ConsistentUnitString(dsUnit, Lengthunitcategory);
                return new Quantity(_wbsection.Input.Dependents[3].get_Value(1, dsUnit, false), value);
            }
        }
    }

    public class ChannelShapedSection : BeamSection, IChannelShapedSection
    {
        public ChannelShapedSection(IBeamSection wbsection) : base(wbsection)
        {
        }

        public BeamSectionTypeEnum SectionType
        {
            get
            {
                return BeamSectionTypeEnum.ChannelShaped;
            }
        }

        public Quantity Height
        {
            get
            {
                string value = UnitsLayer.ConsistentUnitString(dsUnit, Lengthunitcategory);
                return new Quantity(_wbsection.Input.Dependents[4].get_Value(1, dsUnit, false), value);
            }
        }

        /// <summary>
        /// Returns three thickness values from Input dependents 5, 6 and 7, in that order, all in
        /// the MKS length unit; a new array is built on each call, so changing it leaves the
        /// section untouched.
        /// </summary>
        public Quantity[] Thickness
        {
            get
            {
                string value = UnitsLayer.ConsistentUnitString(dsUnit, Lengthunitcategory);
                return new List<Quantity>
                {
                    new Quantity(_wbsection.Input.Dependents[5].get_Value(1, dsUnit, false), value),
                    new Quantity(_wbsection.Input.Dependents[6].get_Value(1, dsUnit, false), value),
                    new Quantity(_wbsection.Input.Dependents[7].get_Value(1, dsUnit, false), value)
                }.ToArray();
            }
        }

        /// <summary>
        /// Returns two widths from Input dependents 2 and 3, in that order; Height uses dependent
        /// 4, which sits between the widths and the thicknesses.
        /// </summary>
        public Quantity[] Width
        {
            get
            {
                string value = UnitsLayer.ConsistentUnitString(dsUnit, Lengthunitcategory);
                return new List<Quantity>
                {
                    new Quantity(_wbsection.Input.Dependents[2].get_Value(1, dsUnit, false), value),
                    new Quantity(_wbsection.Input.Dependents[3].get_Value(1, dsUnit, false), value)
                }.ToArray();
            }
        }
    }
}
