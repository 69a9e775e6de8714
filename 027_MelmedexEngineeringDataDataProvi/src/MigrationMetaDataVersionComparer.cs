/*
 * Orders MigrationMetaData ascending by ToVersion, so a list sorted with it holds the oldest
 * target first; two migraters with equal versions compare as 0.
 */
using System.Collections.Generic;

namespace Melmedex.EngineeringData.DataProvider
{
    /// <summary>
    /// MigrationMetaData comparer for sorting.
    /// </summary>
    class MigrationMetaDataVersionComparer : IComparer<MigrationMetaData>
    {
        #region IComparer<MigrationMetaData> Members

        public int Compare(MigrationMetaData x, MigrationMetaData y)
        {
            if(x.ToVersion > y.ToVersion)
            {
                return 1;
            }
            else if(x.ToVersion < y.ToVersion)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        #endregion
    }
}
