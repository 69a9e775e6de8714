namespace Melmedex.EKM.Models
{
    /// <summary>
    /// The check-out state of a repository project as the get-changes prompt shows it: not locked,
    /// locked (checked out) by the user, or locked by someone else.
    /// </summary>
    internal static class RepositoryCheckOutController
    {
        internal enum Status
        {
            NOT_LOCKED = 0,
            LOCKED = 1,
            LOCKED_BY_SOMEONE_ELSE = 2
        }
    }
}
