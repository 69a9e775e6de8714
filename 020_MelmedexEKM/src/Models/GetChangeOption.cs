/*
 * Declares three choices for fetching changes: skip, get only, or get and check out.
 */
namespace Melmedex.EKM.Models
{
    public enum GetChangeOption
    {
        NotGet,
        GetOnly,
        GetAndCheckOut
    }
}
