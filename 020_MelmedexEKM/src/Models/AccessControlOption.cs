namespace Melmedex.EKM.Models
{
    /// <summary>
    /// Values are implicit ordinals 0 to 2, so reordering changes their numbers.
    /// </summary>
    public enum AccessControlOption
    {
        Default,
        Exclusive,
        Versioned,
        // The names the GUI part (021) uses: exclusive control, and version control with check-out.
        UnderVersionContron = Exclusive,
        CheckedOut = Versioned
    }
}
