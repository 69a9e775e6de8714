// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>Takes back an object of an opened project as it was saved (under its saved name).</summary>
        internal void Restore(DataObject data)
        {
            lock (objects) objects.Add(data);
        }
    }
}
