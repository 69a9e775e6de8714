/*
 * A category-tree leaf carrying a value, a global unique ID and an update token for detecting
 * changes.
 */
namespace Melmedex.EngineeringData.DataProvider.Interfaces
{
    public interface IDataItem : ICategoryItem
    {
        string UniqueID { get; }
        object LastUpdateToken { get; }
        bool GetValue(out string value);
        string Description { get; }
        IDataSource CreateDataSource();
        bool HasChanged(object updateToken);
    }
}
