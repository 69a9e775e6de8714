/*
 * Pairs a provider proxy with one data item to form a data source. Two sources count as equal when
 * the source strings from DataProviderManager.CreateSourceString match, even if they are distinct
 * objects.
 */
using Melmedex.EngineeringData.DataProvider.Interfaces;
using System;

namespace Melmedex.EngineeringData.DataProvider
{
  public class DataSource : IDataSource
  {
    protected readonly IDataProviderProxy _context;
    protected readonly IDataItem _dataItem;

    public DataSource(IDataProviderProxy providerContext, IDataItem dataItem)
    {
      _context = providerContext;
      _dataItem = dataItem;
    }

    public IDataProviderProxy DataProviderProxy
    {
      get { return _context; }
    }

    public IDataItem DataItem
    {
      get { return _dataItem; }
    }

    public bool EqualTo(IDataSource other)
    {
      // A reference match returns early and skips building both source strings.
      if (this == other)
        return true;

      string otherStr = DataProviderManager.CreateSourceString(other);
      string thisStr = DataProviderManager.CreateSourceString(this);

      // String.CompareTo is culture-sensitive, so equality follows the current culture's
      // comparison rules.
      return thisStr.CompareTo(otherStr) == 0;
    }

    /// <summary>
    /// Returns a copy of this object that shares its provider proxy and data item.
    /// </summary>
    /// <returns>IDataSource</returns>
    public IDataSource Clone()
    {
      return new DataSource(this._context, this._dataItem);
    }
  }
}
