// Stand-in of the host framework (see README): binding a data reference to an interface, written from the
// EngineeringData callers. The data object itself, or the object it adapts (its AdaptedObject), when that
// implements the interface; else null.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public T TryBind<T>(DataReference reference) where T : class
        {
            object obj = reference == null ? null : GetDataObject(reference);
            if (obj is T)
                return (T)obj;
            System.Reflection.PropertyInfo adapted = obj?.GetType().GetProperty("AdaptedObject");
            return adapted?.GetValue(obj) as T;
        }
    }
}
