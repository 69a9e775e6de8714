// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        protected void SignalModified(params string[] memberNames)
        {
            SignalPropertyChanges(memberNames);
        }

        public void SignalPropertyChanges(IEnumerable<string> propertyNames)
        {
            SignalPropertyChanges(propertyNames.ToArray());
        }
    }
}
