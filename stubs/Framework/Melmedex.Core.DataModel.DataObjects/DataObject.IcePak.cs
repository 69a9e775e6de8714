// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        /// <summary>An object not (yet) held by a container: it has no name and no reference.</summary>
        protected DataObject()
        {
            EntityType = GetType().Name;
        }
    }
}
