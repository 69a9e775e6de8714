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

#if IFACTORYITEM_IN_INTERFACES // IFactoryItem also stands in Factory.cs beside FactoryItem; that copy is built.
    internal interface IFactoryItem
    {
        AUTODYNModel New();
    }
#endif

    #endregion
}
