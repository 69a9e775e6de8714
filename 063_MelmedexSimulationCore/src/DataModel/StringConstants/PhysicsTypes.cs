/*
 * Physics type names, including "Any". Multiphysics holds "MechanicalMultiphysics" rather than its
 * constant name.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class PhysicsTypes
    {
        public const string Fluids = "Fluids";
        public const string Any = "Any";
        public const string Structural = "Structural";
        public const string Acoustics = "Acoustics";
        public const string Multiphysics = "MechanicalMultiphysics";
    }
}
