// Stand-in of the host framework (see README): binding a data reference to an interface, written from the
// EngineeringData callers: the data object's Bind.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public T TryBind<T>(DataReference reference) where T : class
        {
            DataObject obj = reference == null ? null : GetDataObject(reference);
            return obj == null ? null : obj.Bind<T>();
        }
    }
}
