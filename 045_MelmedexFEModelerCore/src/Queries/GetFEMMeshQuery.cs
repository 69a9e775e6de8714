using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.FEModeler.Core.Queries
{
    /// <summary>
    /// Returns the reference of the container's FEMMesh data entity of the given name.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "GetFEMMesh")]
    [Query("GetFEMMesh", Exposure = default(ExposureLevel))]
    public class GetFEMMeshQuery : IQuery
    {
        /// <summary>Container Data Reference</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>Name of the mesh</summary>
        [Parameter]
        public string Name;

        /// <summary>The reference of the FEMMesh data entity</summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Mesh;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                foreach (DataReference mesh in context.Project.GetDataReferencesByType(Container, "FEMMesh"))
                {
                    if (mesh.Name == Name)
                    {
                        Mesh.Set(mesh);
                        return;
                    }
                }
            }
            throw new ArgumentException(Message.Format("Mesh of name {0} not found in container {1}.", Name, Container.Name));
        }
    }
}
