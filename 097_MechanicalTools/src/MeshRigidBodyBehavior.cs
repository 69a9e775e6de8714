
namespace MechanicalTools
{
    /// <summary>
    /// Repreasents y_explicitRBBehaviorName options.
    /// </summary>
    public enum MeshRigidBodyBehavior
    {
        /// <summary>
        /// Explicit values 0 and 1 must keep matching the option they stand for.
        /// </summary>
        DimensionallyReduced = 0,
        FullMesh = 1        
    }
}
