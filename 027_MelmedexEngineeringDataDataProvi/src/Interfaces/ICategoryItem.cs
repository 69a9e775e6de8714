/*
 * A node in the category tree, identified relative to its parent category.
 */
namespace Melmedex.EngineeringData.DataProvider.Interfaces
{
    public interface ICategoryItem
    {
        string RelativeID { get; }
        string DisplayName { get; }
        ICategory Parent { get; }
    }
}
