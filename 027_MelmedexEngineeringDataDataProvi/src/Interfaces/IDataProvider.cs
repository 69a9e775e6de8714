/*
 * Contract for a backend, authenticated with a username, password and extra arguments, that
 * exposes a category tree of data items and their values. Most lookups return a bool success flag
 * and put their results in out parameters. Items can be reached by walking down from the root
 * category or directly by unique ID. Update tokens returned with values let callers detect
 * changes, and update queues list the unique IDs to refresh.
 */
using System.Collections.Generic;

namespace Melmedex.EngineeringData.DataProvider.Interfaces
{
    public interface IDataProvider
    {
        bool IsAuthenticated { get; }

        bool Authenticate(string username, string password, string[] args);

        bool RetrieveUpdateQueueColl(out List<UpdateQueueDefinition> updateQueueColl);
        bool DataItemExists(string uniqueID);
        bool GetRootCategory(out ICategory rootCategory);
        bool GetCategory(ICategory parentCategory, string relativeID, out ICategory subCategory);
        bool GetDataItem(ICategory parentCategory, string relativeID, out IDataItem dataItem);
        bool GetDataItem(string unqiueID, out IDataItem dataItem);     
        bool GetDataItemValue(IDataItem dataItem, out string dataItemValue, out object lastUpdateToken);
        bool GetDataItemValue(string uniqueID, out string dataItemValue, out object lastUpdateToken);
        bool GetLastUpdateToken(IDataItem dataItem, out object lastUpdateToken);
        /// <summary>
        /// Tokens are plain objects, so comparing them is left to the provider, and the answer
        /// comes back through areSame.
        /// </summary>
        bool CompareUpdateTokens(object token1, object token2, out bool areSame);
        bool GetCategoryItem(ICategory parentCategory, string relativeID, out ICategoryItem categoryItem);
        bool GetAllSubCategoryColl(ICategory parentCategory, out List<ICategory> subCategoryColl);
        bool GetAllSubCategoryItemColl(ICategory parentCategory, out List<ICategoryItem> subCategoryItemColl);
        bool GetAllDataItems(ICategoryGeneric<IDataItem> parentCategory, out List<IDataItem> dataItemColl);
        bool GetUpdateQueue(UpdateQueueDefinition updateQueue, out List<string> uniqueIDUpdateColl);
        bool ImportToEngineeringData(out string uniqueID);
    }
}
