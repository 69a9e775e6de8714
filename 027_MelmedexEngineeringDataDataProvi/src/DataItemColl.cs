/*
 * Matches DataItem, but also implements IDataItemColl, so code can tell the two apart by type.
 */
using Melmedex.EngineeringData.DataProvider.Interfaces;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// Adds no members, so IDataItemColl is satisfied through DataItemBase or the interface itself.
    /// </summary>
    public class DataItemColl : DataItemBase, IDataItemColl
    {
        public DataItemColl(CategoryOfData parent, string displayName, string relativeID, string uniqueID, string description) 
            : base(parent, displayName, relativeID, uniqueID, description) { }
    }
}
