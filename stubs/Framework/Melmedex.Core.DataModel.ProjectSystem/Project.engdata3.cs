// Stand-in of the host framework (see README): written from the EngineeringData chart generators.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The object a reference stands for (what its data object hands out), or null.</summary>
        public object TryBind(DataReference reference)
        {
            return TryBind<object>(reference);
        }

        /// <summary>The reference bound to the interface, or the fallback where it does not bind.</summary>
        public T TryBind<T>(DataReference reference, T fallback) where T : class
        {
            return TryBind<T>(reference) ?? fallback;
        }
    }
}
