namespace Melmedex.DesignXplorer.DataModel
{
    using Melviren.TabularData;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Utilities;

    /// <summary>
    /// The interface for providing DX specific client attached ODM based tabular data
    /// </summary>
    public interface IDXVariableInfo : IVariableInfo
    {
        /// <summary>
        /// Gets a value indicating whether this variable is ReadOnly.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets the data spec of this variable.
        /// </summary>
        DataSpec DataSpec { get; }

        /// <summary>
        /// Gets the number of data in the tabular variable.
        /// </summary>
        int DataCount { get; }

        /// <summary>
        /// Gets the value iterator.
        /// </summary>
        /// <returns>
        /// tabular variable iterator for iterating through the tabular variable data.
        /// </returns>
        IVariableDataIter GetValueIterator();
    }

}
