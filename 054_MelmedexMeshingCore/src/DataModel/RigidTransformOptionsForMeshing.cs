/*
 * Holds the inputs of a rigid transform as a parameterizable type. These are an origin given by
 * three length quantities and three rotation angles, one for each coordinate plane. Each of these
 * six can be read and parameterized by top callers. The TransformOriginal flag is hidden, private
 * and excluded from parameterization.
 */
namespace Melmedex.Meshing.Core.DataModel
{
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Units;


    [TypeSpec(Label="Rigid Transforms", IsParameterizable=true)]
    public class RigidTransformOptionsForMeshing
    {
        [Spec(Label="Transform the Original", Default=false, IsParameterizable=false, Exposure=ExposureLevel.Hidden, Usage=SpecUsage.Private)]
        public bool TransformOriginal;

        /// <summary>
        /// Defaults are quantity strings with the unit in brackets. The lengths start at 0 metres
        /// and the angles at 0 radians, so a new transform leaves the geometry in place.
        /// </summary>
        [Spec(Label="Origin X", Default="0 [m]", QuantityName="Length", IsParameterizable=true, Exposure=ExposureLevel.Topcaller, Usage=SpecUsage.Read)]
        public Quantity OriginX;

        [Spec(Label="Origin Y", Default="0 [m]", QuantityName="Length", IsParameterizable=true, Exposure=ExposureLevel.Topcaller, Usage=SpecUsage.Read)]
        public Quantity OriginY;

        [Spec(Label="Origin Z", Default="0 [m]", QuantityName="Length", IsParameterizable=true, Exposure=ExposureLevel.Topcaller, Usage=SpecUsage.Read)]
        public Quantity OriginZ;

        [Spec(Label="Theta XY", Default="0 [radian]", QuantityName="Angle", IsParameterizable=true, Exposure=ExposureLevel.Topcaller, Usage=SpecUsage.Read)]
        public Quantity ThetaXY;

        [Spec(Label="Theta YZ", Default="0 [radian]", QuantityName="Angle", IsParameterizable=true, Exposure=ExposureLevel.Topcaller, Usage=SpecUsage.Read)]
        public Quantity ThetaYZ;

        [Spec(Label="Theta ZX", Default="0 [radian]", QuantityName="Angle", IsParameterizable=true, Exposure=ExposureLevel.Topcaller, Usage=SpecUsage.Read)]
        public Quantity ThetaZX;
    }
}
