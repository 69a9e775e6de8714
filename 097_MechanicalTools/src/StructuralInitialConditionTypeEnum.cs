/*
 * Structural initial condition kinds; StructuralUnknown is 0 and so the default. Velocity and
 * AngularVelocity alias StructuralVelocity (2) and StructuralRotationalVelocity (4).
 */
namespace MechanicalTools
{
    public enum StructuralInitialConditionTypeEnum
    {
        StructuralUnknown,
        StructuralAtRest,
        StructuralVelocity,
        StructuralAcceleration,
        StructuralRotationalVelocity,
        StructuralEnvironment,
        StructuralInitialDropHeight,
        StructuralInitialTempUniform,
        StructuralInitialTempNonUniform,
        /// <summary>
        /// These names drop the Structural prefix but keep the same numbering, starting at 9.
        /// </summary>
        ParticleVelocity,
        RigidBodyVelocityVector,
        RotationAboutAxis,
        Velocity = StructuralVelocity,
        AngularVelocity = StructuralRotationalVelocity,
    }
}
