using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Represents an entity in a table cell.
    /// </summary>
    internal class EntityCellTag
    {
        /// <summary>
        /// Entity (data object).
        /// </summary>
        public DataReference Entity { get; set; }

        /// <summary>
        /// Property name.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Value is number.
        /// </summary>
        public bool IsNumber { get; set; }

        /// <summary>
        /// Value is string.
        /// </summary>
        public bool IsString
        {
            // Derived from IsNumber, so a cell is always exactly one of number or string.
            get { return !IsNumber; }
        }
    }
}
