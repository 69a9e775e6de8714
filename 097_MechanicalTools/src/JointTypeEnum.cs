
namespace MechanicalTools
{
    /// <summary>
    ///  Corresponding enumerator type declaration in Interfaces/ACT/Objects_Mechanical/p_Mechanical_DataObjects
    /// </summary>
    public enum JointTypeEnum
    {
        /// <summary>
        /// Unknown is -1, so Fixed is 0 and the rest count up from it.
        /// </summary>
        Unknown = -1,
        Fixed,
        Revolute,
        Translational,
        Slot,
        Cylindrical,
        Universal,
        Spherical,
        Planar,
        General,
        Bushing
    }
}
