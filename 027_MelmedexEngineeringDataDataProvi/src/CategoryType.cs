using Melmedex.EngineeringData.DataProvider;
using System.Windows.Forms;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// Indicates the category type.
    /// </summary>
    public enum CategoryType
    {
        /// <summary>
        /// No category assigned.
        /// </summary>
        None,
        CategoryOfCategories,
        CategoryOfData
    }
}
