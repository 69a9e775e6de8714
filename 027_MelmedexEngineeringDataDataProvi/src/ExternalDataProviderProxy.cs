/*
 * Wraps an IDataProvider and forwards each IDataProvider member to it while holding the
 * _dataProviderLock inherited from DataProviderProxyBase, so calls made through this lock reach
 * the wrapped provider one at a time. Calls that return categories, category items or data items
 * also pass each returned object, together with this proxy, to
 * DataProviderManager.RegisterCategoryItem. That registration happens inside the same lock, so it
 * is finished before another locked call can start. Value, token, update-queue, authentication and
 * import calls are forwarded with no registration. Both constructors leave all setup to the base
 * class, and the one taking a company and provider name is public.
 */
using System.Collections.Generic;
using Melmedex.EngineeringData.DataProvider.Interfaces;

namespace Melmedex.EngineeringData.DataProvider
{
    public class ExternalDataProviderProxy : DataProviderProxyBase, IDataProviderProxy, IDataProvider
    {
        /// <summary>
        /// Internal overload for callers that already hold a DataProviderMetaData; it is passed to
        /// the base constructor unchanged.
        /// </summary>
        internal ExternalDataProviderProxy(IDataProvider dataProvider, DataProviderMetaData metaData)
            : base(dataProvider, metaData)
        {
        }

        /// <summary>
        /// Public entry point: company and providerName go straight to the base constructor, with
        /// no checks here.
        /// </summary>
        public ExternalDataProviderProxy(IDataProvider dataProvider, string company, string providerName)
            : base(dataProvider, company, providerName)
        {
        }

        /// <summary>
        /// Even this read takes the lock, so it cannot run while another proxied call, such as
        /// Authenticate, is under way on the wrapped provider.
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                lock (_dataProviderLock)
                {
                    return _dataProvider.IsAuthenticated;
                }
            }
        }

        /// <summary>
        /// Username, password and args pass through untouched, and the wrapped provider's flag is
        /// returned as it is.
        /// </summary>
        public bool Authenticate(string username, string password, string[] args)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.Authenticate(username, password, args);
            }
        }

        public bool DataItemExists(string uniqueID)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.DataItemExists(uniqueID);
            }
        }

        /// <summary>
        /// Registration runs whatever the returned flag is, so rootCategory reaches
        /// RegisterCategoryItem exactly as the wrapped provider set it, even when the call reports
        /// failure.
        /// </summary>
        public bool GetRootCategory(out ICategory rootCategory)
        {
            lock (_dataProviderLock)
            {
                bool result = _dataProvider.GetRootCategory(out rootCategory);
                DataProviderManager.RegisterCategoryItem(rootCategory, this);
                return result;
            }
        }

        /// <summary>
        /// Same pattern as GetRootCategory: forward, register the single out value with this proxy,
        /// then return the provider's flag.
        /// </summary>
        public bool GetCategory(ICategory parentCategory, string relativeID, out ICategory subCategory)
        {
            lock (_dataProviderLock)
            {
                bool result = _dataProvider.GetCategory(parentCategory, relativeID, out subCategory);
                DataProviderManager.RegisterCategoryItem(subCategory, this);
                return result;
            }
        }

        public bool GetDataItem(ICategory parentCategory, string relativeID, out IDataItem dataItem)
        {
            lock (_dataProviderLock)
            {
                bool result = _dataProvider.GetDataItem(parentCategory, relativeID, out dataItem);
                DataProviderManager.RegisterCategoryItem(dataItem, this);
                return result;
            }
        }

        /// <summary>
        /// Looks the item up by ID instead of by parent and relative ID; the item found is
        /// registered the same way, so items reached by either route are tied to this proxy.
        /// </summary>
        public bool GetDataItem(string unqiueID, out IDataItem dataItem)
        {
            lock (_dataProviderLock)
            {
                bool result = _dataProvider.GetDataItem(unqiueID, out dataItem);
                DataProviderManager.RegisterCategoryItem(dataItem, this);
                return result;
            }
        }

        /// <summary>
        /// No registration here, because the value string and lastUpdateToken are plain results and
        /// not category objects.
        /// </summary>
        public bool GetDataItemValue(IDataItem dataItem, out string dataItemValue, out object lastUpdateToken)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.GetDataItemValue(dataItem, out dataItemValue, out lastUpdateToken);
            }
        }

        public bool GetDataItemValue(string uniqueID, out string dataItemValue, out object lastUpdateToken)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.GetDataItemValue(uniqueID, out dataItemValue, out lastUpdateToken);
            }
        }

        public bool GetCategoryItem(ICategory parentCategory, string relativeID, out ICategoryItem categoryItem)
        {
            lock (_dataProviderLock)
            {
                bool result = _dataProvider.GetCategoryItem(parentCategory, relativeID, out categoryItem);
                DataProviderManager.RegisterCategoryItem(categoryItem, this);
                return result;
            }
        }


        /// <summary>
        /// A null list is skipped rather than iterated, and each element of a non-null list is
        /// registered one by one. For example, three subcategories give three RegisterCategoryItem
        /// calls, all made before the lock is released.
        /// </summary>
        public bool GetAllSubCategoryColl(ICategory parentCategory, out List<ICategory> subCategoryColl)
        {
            lock (_dataProviderLock)
            {
                bool result = _dataProvider.GetAllSubCategoryColl(parentCategory, out subCategoryColl);
                if (subCategoryColl != null)
                    foreach (ICategory subCategory in subCategoryColl)
                    {
                        DataProviderManager.RegisterCategoryItem(subCategory, this);
                    }
                return result;
            }
        }

        public bool GetAllSubCategoryItemColl(ICategory parentCategory, out List<ICategoryItem> subCategoryItemColl)
        {
            lock (_dataProviderLock)
            {
                bool result = _dataProvider.GetAllSubCategoryItemColl(parentCategory, out subCategoryItemColl);
                if (subCategoryItemColl != null)
                    foreach (ICategoryItem subItem in subCategoryItemColl)
                    {
                        DataProviderManager.RegisterCategoryItem(subItem, this);
                    }
                return result;
            }
        }

        /// <summary>
        /// Same null check and per-element registration as the subcategory collections, applied to
        /// the data items under a generic data-item category.
        /// </summary>
        public bool GetAllDataItems(ICategoryGeneric<IDataItem> parentCategory, out List<IDataItem> dataItemColl)
        {
            lock (_dataProviderLock)
            {
                bool result = _dataProvider.GetAllDataItems(parentCategory, out dataItemColl);
                if (dataItemColl != null)
                    foreach (IDataItem item in dataItemColl)
                    {
                        DataProviderManager.RegisterCategoryItem(item, this);
                    }
                return result;
            }
        }

        /// <summary>
        /// The token is an opaque object; comparing two tokens is left to the wrapped provider
        /// through CompareUpdateTokens, not done here.
        /// </summary>
        public bool GetLastUpdateToken(IDataItem dataItem, out object lastUpdateToken)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.GetLastUpdateToken(dataItem, out lastUpdateToken);
            }
        }


        /// <summary>
        /// Taking the lock here keeps the provider's comparison from running at the same time as
        /// its other calls.
        /// </summary>
        public bool CompareUpdateTokens(object token1, object token2, out bool areSame)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.CompareUpdateTokens(token1, token2, out areSame);
            }
        }

        public bool RetrieveUpdateQueueColl(out List<UpdateQueueDefinition> updateQueueColl)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.RetrieveUpdateQueueColl(out updateQueueColl);
            }
        }

        /// <summary>
        /// Takes an UpdateQueueDefinition, the element type that RetrieveUpdateQueueColl returns,
        /// and yields plain ID strings; neither list is registered.
        /// </summary>
        public bool GetUpdateQueue(UpdateQueueDefinition updateQueue, out List<string> uniqueIDUpdateColl)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.GetUpdateQueue(updateQueue, out uniqueIDUpdateColl);
            }
        }

        /// <summary>
        /// uniqueID is returned from the wrapped provider unchanged.
        /// </summary>
        public bool ImportToEngineeringData(out string uniqueID)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.ImportToEngineeringData(out uniqueID);
            }
        }

    }
}
