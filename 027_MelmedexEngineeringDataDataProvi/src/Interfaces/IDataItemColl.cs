// Missing from the first commit: written from its one implementer, DataItemColl (a data item that stands for a
// collection); it adds nothing to IDataItem.
namespace Melmedex.EngineeringData.DataProvider.Interfaces
{
    public interface IDataItemColl : IDataItem
    {
    }
}
