using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData
{
    /// <summary>
    /// Contains constants related to isotropic elasticity residual strength coupling.
    /// </summary>
    public static class ResidualStrengthCoupling
    {
        /// <summary>
        /// Specifies that no coupling between residual subsurface strength and residual elastic moduli occurs.
        /// </summary>
        public const string NO_COUPLING = "No Coupling";

        /// <summary>
        /// Specifies that residual mechanical moduli are set to 0 in all directions belonging to the shear faces of the yielding 2nd level subpoint. 
        /// Directions associated with the 1st level subpoint are not affected.
        /// </summary>
        public const string REDUCE_JOINT_SURFACES_TO_RESIDUALS_ON_JOINT_YIELDING = "Reduce Joint Surfaces to Residuals on Joint Yielding";

        /// <summary>
        /// Specifies that residual mechanical moduli are set to 0 in all directions belonging to the shear faces of the yielding 1st level subpoint. 
        /// Directions associated with the 2nd level subpoint are not affected.
        /// </summary>
        public const string REDUCE_BASE_SURFACES_TO_RESIDUALS_ON_BASE_YIELDING = "Reduce Base Surfaces to Residuals on Base Yielding";

        /// <summary>
        /// Specifies that residual mechanical moduli are set to 0 in all directions belonging to the shear faces of the yielding subpoint or subsurface. 
        /// Directions associated with the other subsurface are not affected.
        /// </summary>
        public const string REDUCE_ALL_SURFACES_TO_RESIDUALS_ON_EITHER_JOINT_OR_BASE_YIELDING = "Reduce All Surfaces to Residuals on Either Joint or Base Yielding";
    }

}
