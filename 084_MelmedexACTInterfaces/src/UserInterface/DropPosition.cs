namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Describes types of drag&amp;drop
    /// </summary>
    public enum DropPosition {
        /// <summary>
        /// Drop the dragged item before the drop target.
        /// </summary>
        Before,
        /// <summary>
        /// Drop the dragged item after the drop target.
        /// </summary>
        After,
        /// <summary>
        /// Drop the dragged item inside the drop target.
        /// </summary>
        Inside,
    }
}
