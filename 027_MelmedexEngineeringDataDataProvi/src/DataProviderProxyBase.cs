using Melmedex.EngineeringData.DataProvider.Interfaces;
using System;

namespace Melmedex.EngineeringData.DataProvider
{
  /// <summary>
  /// The abstract base for the proxy encapsulating the data provider dll.
  /// </summary>
  public abstract class DataProviderProxyBase
  {
    /// <summary>
    /// Lock object for derived proxies that serialize access to the provider instance.
    /// </summary>
    protected readonly object _dataProviderLock = new object();
    /// <summary>
    /// The dll encapsulated by this proxy.
    /// </summary>
    protected IDataProvider _dataProvider;
    /// <summary>
    /// Holds a string identifying the company that created the data provider dll.
    /// </summary>
    protected string _company;
    /// <summary>
    /// Holds a string having the user friendly name for the data provider.
    /// </summary>
    protected string _providerName;

    /// <summary>
    /// Takes company and provider name from the metadata record; a null metaData throws before the
    /// other constructor runs.
    /// </summary>
    internal DataProviderProxyBase(IDataProvider dataProvider, DataProviderMetaData metaData)
      : this(dataProvider, metaData.Company, metaData.ProviderName)
    {
    }

    /// <summary>
    /// Creates a data provider proxy for the given data provider, company and provider name.
    /// </summary>
    /// <param name="dataProvider">See <see cref="Melmedex.EngineeringData.DataProvider.Interfaces.IDataProvider"/></param>
    /// <param name="company">The company that created the Data Provider.</param>
    /// <param name="providerName">The user-friendly name for the proxy.</param>
    public DataProviderProxyBase(IDataProvider dataProvider,
      string company,
      string providerName)
    {
      _dataProvider = dataProvider;
      _company = company;
      _providerName = providerName;
    }

    #region Public Interface

    #region Properties

    /// <summary>
    /// Access to the type of this instanced proxy object.
    /// </summary>
    public Type ProviderType
    {
      get
      {
        // Reports the runtime type of the wrapped provider, not the proxy's own type; throws if
        // the proxy was built with a null provider.
        return _dataProvider.GetType();
      }
    }

    /// <summary>
    /// The Company property allows for grouping of multiple data providers into
    /// a data library in a TOC structure.
    /// </summary>
    public string Company
    {
      get
      {
        return _company;
      }
    }

    /// <summary>
    /// Returns the provider name for the instance proxy.
    /// </summary>
    public string ProviderName
    {
      get
      {
        return _providerName;
      }
    }
    #endregion // Properties

    #endregion // Public Interface
  }
}
