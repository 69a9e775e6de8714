/*
 * Pairs a data item with the provider proxy it belongs to; supports equality checks and cloning.
 */
namespace Melmedex.EngineeringData.DataProvider.Interfaces
{
    public interface IDataSource
    {
        IDataProviderProxy DataProviderProxy { get; }
        IDataItem DataItem { get; }

        bool EqualTo(IDataSource other);
        IDataSource Clone();
    }
}
