/*
 * A provider that also reports a provider type, company and provider name.
 */
using System;

namespace Melmedex.EngineeringData.DataProvider.Interfaces
{
    public interface IDataProviderProxy : IDataProvider
    {
        Type ProviderType { get; }
        string Company { get; }
        string ProviderName { get; }
    }
}
