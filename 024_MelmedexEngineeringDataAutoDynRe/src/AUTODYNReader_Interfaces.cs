#region Using Directives

#region Standard .NET Namespaces

using System;

using System.Xml.XPath;

#endregion

#endregion

namespace Melmedex.EngineeringData.AutoDynReader
{
    #region Factory


    /// <summary>
    /// Builds an item of type T from a comparable key.
    /// </summary>
    internal interface IFactory<K, T> where K : IComparable
    {
        T Create(K key);
    }

    internal interface IFactoryItem
    {
        AUTODYNModel New();
    }

    #endregion
}
