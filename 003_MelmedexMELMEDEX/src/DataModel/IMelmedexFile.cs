using Melmedex.Core.Commands;

namespace Melmedex.MELMEDEX.DataModel
{
    /// <summary>
    /// Interface for all MELMEDEX related files.
    /// </summary>
    public interface IMelmedexFile
    {
        /// <summary>
        /// Gets the file name.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Returns the display name for the object.
        /// </summary>
        /// <param name="context">Query context used for generating display name.</param>
        /// <returns>Display name for this object.</returns>
        string GetDisplayName(IQueryContext context);
    }
}
