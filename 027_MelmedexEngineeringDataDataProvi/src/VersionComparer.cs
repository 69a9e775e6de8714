/*
 * Internal IComparer<string> for version strings, so it can be passed to sorting or ordered
 * collections, alongside an internal IsValidVersion check on one string.
 */
using System;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.DataProvider
{
    internal class VersionComparer : IComparer<String>
    {

        #region IComparer<string>Members

        public int Compare(string x, string y)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        internal bool IsValidVersion(string version)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
