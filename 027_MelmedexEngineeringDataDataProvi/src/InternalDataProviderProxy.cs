/*
 * Wraps an IDataProvider in the same way as the external proxy: each member takes the inherited
 * _dataProviderLock, calls the wrapped provider and returns its flag. Getters that return
 * categories, category items or data items pass each result, with this proxy, to
 * DataProviderManager.RegisterCategoryItem before the lock is released. Value, token, queue,
 * authentication and import calls are forwarded only. Both constructors are internal, so this
 * proxy can be built only from inside its own assembly.
 */
using System.Collections.Generic;
using Melmedex.EngineeringData.DataProvider.Interfaces;

namespace Melmedex.EngineeringData.DataProvider
{
    public class InternalDataProviderProxy : DataProviderProxyBase, IDataProviderProxy, IDataProvider
    {
        /// <summary>
        /// The metadata object is handed to the base constructor without inspection.
        /// </summary>
        internal InternalDataProviderProxy(IDataProvider dataProvider, DataProviderMetaData metaData)
            : base(dataProvider, metaData)
        {
        }

        /// <summary>
        /// Company and providerName reach the base constructor unchanged; unlike the external
        /// proxy, this overload is internal.
        /// </summary>
        internal InternalDataProviderProxy(IDataProvider dataProvider, string company, string providerName)
            : base(dataProvider, company, providerName)
        {
        }

        /// <summary>
        /// Read under the lock so it waits for any proxied call in progress, for example an
        /// Authenticate that has not yet returned.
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
        /// Arguments and the result flag are passed through without change.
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
        /// RegisterCategoryItem gets rootCategory whether or not the provider reports success, so
        /// it receives whatever the out parameter holds after the call.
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

        public bool GetCategory(ICategory parentCategory, string relativeID, out ICategory subCategory)
        {
            lock (_dataProviderLock)
            {
                bool result = _dataProvider.GetCategory(parentCategory, relativeID, out subCategory);
                DataProviderManager.RegisterCategoryItem(subCategory, this);
                return result;
            }
        }

        /// <summary>
        /// Forward, then register the one returned data item with this proxy, all before releasing
        /// the lock.
        /// </summary>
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
        /// The ID-based lookup registers its result too, so an item found this way is tied to this
        /// proxy just as one found by parent and relative ID is.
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
        /// Nothing is registered, because only a string and a token come back.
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
        /// A null list means nothing is registered; otherwise every element is registered, e.g. a
        /// list of two subcategories gives two RegisterCategoryItem calls before the flag is
        /// returned.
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

        /// <summary>
        /// Same null-checked, per-element registration, applied to mixed category items.
        /// </summary>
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
        /// The parent is a generic data-item category; each returned data item is registered under
        /// the lock.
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
        /// The opaque token is handed back unchanged and is meant to be compared only through
        /// CompareUpdateTokens.
        /// </summary>
        public bool GetLastUpdateToken(IDataItem dataItem, out object lastUpdateToken)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.GetLastUpdateToken(dataItem, out lastUpdateToken);
            }
        }


        public bool CompareUpdateTokens(object token1, object token2, out bool areSame)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.CompareUpdateTokens(token1, token2, out areSame);
            }
        }

        /// <summary>
        /// Queue definitions come back unregistered; each can then be given to GetUpdateQueue to
        /// obtain its ID strings.
        /// </summary>
        public bool RetrieveUpdateQueueColl(out List<UpdateQueueDefinition> updateQueueColl)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.RetrieveUpdateQueueColl(out updateQueueColl);
            }
        }

        public bool GetUpdateQueue(UpdateQueueDefinition updateQueue, out List<string> uniqueIDUpdateColl)
        {
            lock (_dataProviderLock)
            {
                return _dataProvider.GetUpdateQueue(updateQueue, out uniqueIDUpdateColl);
            }
        }

        /// <summary>
        /// The import is carried out by the wrapped provider under the lock, and its uniqueID is
        /// returned as is.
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
