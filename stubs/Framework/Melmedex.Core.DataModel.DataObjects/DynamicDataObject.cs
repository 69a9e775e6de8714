// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>A data object whose members are made at run time (a parameter adapter, for one).</summary>
    public abstract partial class DynamicDataObject : DataObject
    {
        protected DynamicDataObject(string name, DataObjectContainer container) : base(name, container) { }
    }
}
