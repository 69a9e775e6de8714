// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's property view).
namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        /// <summary>The container's object of that reference, put in data; data is left as it was where there is none.</summary>
        public bool TryGetDataObject(DataReference reference, ref DataObject data)
        {
            DataObject found = GetDataObject(new TypeNamePair(reference.Type, reference.Name));
            if (found == null) return false;
            data = found;
            return true;
        }
    }
}
