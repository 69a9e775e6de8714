// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Framework;

namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>Whether the session's project still holds the data object.</summary>
        public bool IsAlive
        {
            get
            {
                try
                {
                    Session.Current.Project.GetDataObject(this);
                    return true;
                }
                catch (KeyNotFoundException)
                {
                    return false;
                }
            }
        }
    }
}
