// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    public abstract partial class PersistableAddinBase
    {
        /// <summary>Whether a container of the type can be merged into another project on its own.</summary>
        public virtual bool IsContainerIndependentlyMergeable(string containerType) { return false; }
    }
}
