namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.Commands;

    /// <summary>
    /// Provide an interface to get the list of applicable members to be displayed in tool tip and status bar for each cell.
    /// </summary>
    public interface IMemberApplicabilityHandler
    {
        /// <summary>
        /// Gets the set of applicable members to be displayed in tool tip and status bar for each cell.
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <returns>
        /// set of the applicable members.
        /// </returns>
        string[] GetApplicableMembersToDisplay(IQueryContext context);
    }

}
