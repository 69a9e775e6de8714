namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// A updatable entity.
    /// </summary>
    public interface IUpdatableEntity
    {
        /// <summary>
        /// Gets whether the object is up-to-date.
        /// </summary>
        /// <returns>whether is up-to-date</returns>
        bool GetIsUpToDate();

        /// <summary>
        /// Gets whether the object is out-of-date.
        /// </summary>
        /// <returns>whether is out-of-date</returns>
        bool GetIsOutOfDate();

        /// <summary>
        /// Forces the object to be out-of-date.
        /// </summary>
        void ForceOutOfDate();

        /// <summary>
        /// Gets or sets the updatable entity state.
        /// </summary>
        UpdatableEntityState State { get; set; }

        /// <summary>
        /// Gets or sets error message
        /// </summary>
        string ErrorMessage { get; set; }
    }

}
