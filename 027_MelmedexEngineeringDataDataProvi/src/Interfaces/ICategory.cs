/*
 * Category-tree nodes whose child items are looked up by relative ID, with lists of child display
 * names and IDs; the generic form returns typed children.
 */
using System.Collections.Generic;

namespace Melmedex.EngineeringData.DataProvider.Interfaces
{
    public interface ICategory : ICategoryItem
    {
        bool GetItem(string relativeID, out ICategoryItem item);
        List<string> ItemDisplayNameColl { get; }
        List<string> ItemRelativeIDColl { get; }
        CategoryType CategoryType { get; }
    }

    public interface ICategoryGeneric<SUBITEM_TYPE> : ICategory, ICategoryItem
    {
        bool GetItem(string name, out SUBITEM_TYPE item);
    }
}
