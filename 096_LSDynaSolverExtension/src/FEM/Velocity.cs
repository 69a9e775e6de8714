/*
 * Empty abstract DatabaseEntity subclass serving as the shared base of ChangeVelocity and
 * ChangeVelocityRigidBody.
 */
namespace LSDynaSolverExtension.FEM
{
    public abstract class Velocity : DatabaseEntity
    {
    }
}
