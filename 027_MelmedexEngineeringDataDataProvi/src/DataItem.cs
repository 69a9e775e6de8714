/*
 * Makes DataItemBase instantiable without adding any members.
 */
using Melmedex.EngineeringData.DataProvider.Interfaces;

namespace Melmedex.EngineeringData.DataProvider
{
    public class DataItem : DataItemBase
    {
        /// <summary>
        /// Passes all five arguments unchanged to the base constructor.
        /// </summary>
        public DataItem(CategoryOfData parent, string displayName, string relativeID, string uniqueID, string description) 
            : base(parent, displayName, relativeID, uniqueID, description) { }
    }
}
