namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;

    /// <summary>
    /// Entity required to be refreshed after project is loaded.
    /// </summary>
    public interface IPostLoadableEntity
    {
        /// <summary>
        /// Function called explicitly after post load.
        /// </summary>
        /// <param name="context">Command context.</param>
        void PostLoad(IFullContext context);
    }

}
