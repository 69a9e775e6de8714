namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Describes how to calculate the size of a User Interface Component.
    /// </summary>
    public enum ComponentLengthType
    {
        /// <summary>
        /// Expressed as an absolute value.
        /// </summary>
        Fixed,

        /// <summary>
        /// Calculate the size to fit the component content.
        /// </summary>
        FitToContent,

        /// <summary>
        /// Expressed as a percentage of another component (Min=0%, Max=100%),
        /// </summary>
        Percentage,

        /// <summary>
        /// Expressed as a percentage of another component (Min and Max are specified)
        /// </summary>
        RangedPercentage,
    }
}
