/*
 * Kinds of container lock that LockHolder requests; value 2 is unassigned.
 */
namespace Melmedex.EngineeringData.Utilities.Locking
{
    public enum LockType
    {
        Read = 0,
        Write = 1,
        Suspend = 3
    }
}
