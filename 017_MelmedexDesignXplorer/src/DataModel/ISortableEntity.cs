namespace Melmedex.DesignXplorer.DataModel
{
    using System.Linq;
    using Melmedex.Core.Commands;

    /// <summary>
    /// Define an interface to be able to sort some element from this objet based on their entity name or file name.
    /// </summary>
    /// <remarks>Sorter.FileSorter can sort based on file name or entity name.</remarks>
    public interface ISortableEntity
    {
        /// <summary>
        /// Gets count of elements per row/column.
        /// </summary>
        /// <remarks>Sorter.DataSorter can sort based on a cell property, and this is how to retrieve cell data.</remarks>
        int Count { get; }

        /// <summary>
        /// Gets an elements per row/column.
        /// </summary>
        /// <param name="index">item index</param>
        /// <remarks>Sorter.DataSorter can sort based on a cell property, and this is how to retrieve cell data.</remarks>
        object this[int index] { get; }

        /// <summary>
        /// Gets the original index.
        /// </summary>
        /// <value>The original index in this table.</value>
        /// <remarks>Sorter.DataSorter/Sorter.FileSorter need to know what index this row/column is if we need to propagate changes (property change or caption edit).</remarks>
        int OriginalIndex { get; }
    }

}
