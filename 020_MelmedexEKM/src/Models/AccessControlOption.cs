namespace Melmedex.EKM.Models
{
    /// <summary>
    /// Values are implicit ordinals 0 to 2, so reordering changes their numbers.
    /// </summary>
    public enum AccessControlOption
    {
        Default,
        Exclusive,
        Versioned
    }
}
