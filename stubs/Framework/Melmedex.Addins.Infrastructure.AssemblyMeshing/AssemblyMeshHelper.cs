// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.AssemblyMeshing
{
    /// <summary>What a mesh handed on by a meshing cell is made of.</summary>
    public static class AssemblyMeshHelper
    {
        /// <summary>Whether the mesh comes from a meshing cell.</summary>
        public static bool IsMeshingMesh(DataReference mesh)
        {
            return mesh != null && CurrentContext.AsQueryContext.Project.GetContainerType(mesh.Container).Contains("Meshing");
        }

        /// <summary>Whether the meshing cell meshed an assembly (its mesh's AssemblyMeshing property is set).</summary>
        public static bool IsAssemblyMeshingUsedInMeshing(DataReference mesh, IQueryContext context)
        {
            object value;
            try
            {
                value = context.Project.GetProperty(mesh, "AssemblyMeshing");
            }
            catch (System.Exception)
            {
                return false;
            }
            return value is bool && (bool)value;
        }
    }
}
