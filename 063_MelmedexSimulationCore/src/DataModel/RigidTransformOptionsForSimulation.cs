/*
 * Settings holder for a rigid transform: an origin point in length units and three rotation
 * angles, plus a hidden TransformOriginal flag, with labels and defaults carried by Spec
 * attributes and restored in code by Reset.
 */
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Simulation.Core.DataModel
{
	[TypeSpec(Label = "Rigid Transforms", IsParameterizable = true)]
    public class RigidTransformOptionsForSimulation : IResettable
    {
		/// <summary>
		/// Hidden and not parameterizable, unlike the six transform values below.
		/// </summary>
		[Spec(Label = "Transform the Original",
	        Default = false, IsParameterizable = false, Exposure = ExposureLevel.Hidden,                     
						Usage = SpecUsage.All)]
		public bool TransformOriginal;

        /// <summary>
        /// Rigid transform origin X
        /// </summary>
		[Spec(Label = "Origin X", Default = "0 [m]",
            QuantityName = "Length", IsParameterizable = true, Exposure=ExposureLevel.All, Usage = SpecUsage.Invisible)]
        public Quantity OriginX;
		[Spec(Label = "Origin Y", Default = "0 [m]",
            QuantityName = "Length", IsParameterizable = true, Exposure=ExposureLevel.All, Usage = SpecUsage.Invisible)]
        public Quantity OriginY;
		[Spec(Label = "Origin Z", Default = "0 [m]",
            QuantityName = "Length", IsParameterizable = true, Exposure=ExposureLevel.All, Usage = SpecUsage.Invisible)]
        public Quantity OriginZ;

		[Spec(Label = "Theta XY", Default = "0 [radian]", 
            QuantityName = "Angle", IsParameterizable = true, Exposure=ExposureLevel.All, Usage = SpecUsage.Invisible)]
        public Quantity ThetaXY;
        [Spec(Label = "Theta YZ", Default = "0 [radian]",
            QuantityName = "Angle", IsParameterizable = true, Exposure=ExposureLevel.All, Usage = SpecUsage.Invisible)]
        public Quantity ThetaYZ;
        [Spec(Label = "Theta ZX", Default = "0 [radian]",
            QuantityName = "Angle", IsParameterizable = true, Exposure=ExposureLevel.All, Usage = SpecUsage.Invisible)]
        public Quantity ThetaZX;

        /// <summary>
        /// Assigns the fields directly because the class is not a DataObject and has no
        /// SetProperty; the values and units match the Spec defaults, metres for the origin and
        /// radians for the three angles.
        /// </summary>
        public void Reset()
        {
            TransformOriginal = false;
            OriginX = new Quantity (0, "m");
            OriginY = new Quantity (0, "m");
            OriginZ = new Quantity (0, "m");
            ThetaXY = new Quantity(0, "radian");
            ThetaYZ = new Quantity(0, "radian");
            ThetaZX = new Quantity(0, "radian");
        }
    }
}
