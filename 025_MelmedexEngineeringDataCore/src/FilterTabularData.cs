/*
 * Filters a sheet of this table using a cached set of unique values that is built for one sheet at
 * a time. FilterSheet rebuilds the cache through GetUniqueData when it is empty or was made for a
 * different sheet, then passes it to FilteredTabularDataWrapper.FilterSheet.
 */
using System;
using Melviren.TabularData;
using Melviren.TabularData.Data.Implementation;

namespace Melmedex.EngineeringData.Core
{
    public class FilterTabularData : Melviren.TabularData.Data.Implementation.TabularData, IFilterTabularData, ITabularData
    {
        /// <summary>
        /// These fields are not serialized, so after deserialization the cache is empty and is
        /// rebuilt on the next FilterSheet call.
        /// </summary>
        [NonSerialized]
        protected FilterDataSnapTabularData _uniqueDataSet;
        [NonSerialized]
        protected ISheetInfo _p_sheet;

        #region IFilterTabularData Members

        public ITabularData FilterSheet(ISheetInfo p_sheet, string filter)
        {
            if (_uniqueDataSet == null || _p_sheet != p_sheet)
            {
                this.GetUniqueData(p_sheet);
            }
            if (_p_sheet == p_sheet)
            {
                int count = _uniqueDataSet.UniqueValueCount;
                return FilteredTabularDataWrapper.FilterSheet(this, p_sheet, filter, _uniqueDataSet);
            }
            return null;
        }

        public ITabularData GetUniqueData(ISheetInfo p_sheet)
        {
            _p_sheet = p_sheet;
            _uniqueDataSet = Utils.GetUniqueData(this, p_sheet) as FilterDataSnapTabularData;
            return _uniqueDataSet;
        }
        #endregion
    }

}
