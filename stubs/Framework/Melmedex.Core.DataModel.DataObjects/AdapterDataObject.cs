// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>A data object that shows the properties of another object (the base of the typed adapters).</summary>
    public abstract partial class AdapterDataObject : DataObject
    {
        protected AdapterDataObject(string name, DataObjectContainer container) : base(name, container) { }
    }
}
