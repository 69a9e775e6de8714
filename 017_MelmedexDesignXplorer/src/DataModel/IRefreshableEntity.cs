namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;

    /// <summary>
    /// Entity that may be refreshed.
    /// </summary>
    public interface IRefreshableEntity
    {
        /// <summary>
        /// Retrieves and resets the dirty property.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="change">The data change that is driving the refresh.</param>
        /// <returns><c>true</c> if the entity required notifying attached limited entities.</returns>
        bool Refresh(IFullContext context, IDataChange change);

        /// <summary>
        /// Retrieves and resets the dirty property.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="changes">The data changes that is driving the refresh.</param>
        /// <returns><c>true</c> if the entity required notifying attached limited entities.</returns>
        bool Refresh(IFullContext context, IEnumerable<IDataChange> changes);
    }

}
