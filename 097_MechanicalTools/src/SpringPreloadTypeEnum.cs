/*
 * Spring preload kinds; None is 0, so an unset field reads as None.
 */
namespace MechanicalTools
{
    public enum SpringPreloadTypeEnum
    {
        None,
        Load,
        Length,
        Torque,
        Rotation
    }
}
