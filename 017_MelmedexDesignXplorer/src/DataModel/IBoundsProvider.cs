namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Graphics;

    /// <summary>
    /// An interface to provide lower and upper bounds.
    /// </summary>
    public interface IBoundsProvider
    {
        /// <summary>
        /// Gets the lower bound.
        /// </summary>
        /// <param name="convertedToUserUnits">Whether the value is targeted for display</param>
        /// <returns>the lower bound</returns>
        double GetLowerBound(bool convertedToUserUnits);

        /// <summary>
        /// Gets the upper bound.
        /// </summary>
        /// <param name="convertedToUserUnits">Whether the value is targeted for display</param>
        /// <returns>the upper bound</returns>
        double GetUpperBound(bool convertedToUserUnits);
    }

}
