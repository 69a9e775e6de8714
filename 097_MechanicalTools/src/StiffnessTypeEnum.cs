/*
 * Body stiffness kinds; Flexible and RigidBehavior alias Deformable and Rigid. Unknown (0) and
 * None (8) are separate values.
 */
namespace MechanicalTools
{
    public enum StiffnessTypeEnum
    {
        Unknown,
        Rigid,
        Deformable,
        Gasket,
        Superelement,
        RigidBeam,
        Beam,
        Membrane,
        None,
        RigidBody,
        Flexible = Deformable,
        RigidBehavior = Rigid,
    }
}
