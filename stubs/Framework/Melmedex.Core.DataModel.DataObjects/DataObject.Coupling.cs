// Stand-in of the host framework (see README): plain working replacement, written from its callers.

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        protected void SignalModified(params string[] memberNames)
        {
            SignalPropertyChanges(memberNames);
        }
    }
}
