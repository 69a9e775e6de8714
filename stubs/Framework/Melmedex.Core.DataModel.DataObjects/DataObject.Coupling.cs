// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Persistence;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>Called once the object is read back from a saved project.</summary>
        protected virtual void OnLoad(PersistenceContext context) { }
    }
}
