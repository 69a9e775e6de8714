namespace Melmedex.ExternalLoad.Common.DataModel
{
    /// <summary>
    /// An interface that provides the method for creating a copy of the external load data.
    /// </summary>
    internal interface IDuplicate
    {
        /// <summary>
        /// Duplicate the object, current instance is a boiler plate instance for deep copy.
        /// </summary>
        /// <param name="args">An instance of <see cref="Common.DataModel.DuplicateArgs"/></param>
        /// <returns>A duplicate of the object.</returns>
        object DuplicateObject(DuplicateArgs args);
    }
}
