// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.ModelAssembly
{
    /// <summary>A model assembly source changed: which of its data changed, for which transfer type.</summary>
    public class GenericModelAssemblySourceChangedArgs : ModelAssemblySourceChangedArgs
    {
        public bool GeometryModified { get; set; }
        public bool MeshModified { get; set; }
        public bool DatabaseModified { get; set; }
    }
}
