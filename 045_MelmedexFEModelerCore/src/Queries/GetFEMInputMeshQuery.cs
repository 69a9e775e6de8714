/*
 * Finds a mesh entity by name inside one data container and returns its reference as the query's
 * output. The search holds a container read lock and looks through entities of type
 * "FEMUserInputMesh" before "FEMUpstreamInputMesh". The first name match is set on InputMesh. If
 * nothing matches, the query throws ArgumentException.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.FEModeler.Core.Queries
{
    /// <summary>
    /// Returns the reference of one of the container's InputMesh data entity.
    /// Note that you will retrieve one of its specialized classes: FEMUpstreamInputMesh or FEMUserInputMesh
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "GetFEMInputMesh")]
    [Query("GetFEMInputMesh", Exposure = default(ExposureLevel), DeprecatedAlias = "GetInputMesh")]
    public class GetFEMInputMeshQuery : IQuery
    {
        /// <summary>Container Data Reference</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>Name of the input mesh</summary>
        [Parameter]
        public string Name;

        /// <summary>The reference of the InputMesh data entity</summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> InputMesh;

        /// <summary>
        /// Search order decides ties: if "Mesh1" exists both as a user mesh and as an upstream
        /// mesh, the user mesh is returned.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // The lock covers every loop, so the container is read under one lock for the whole
            // search.
            using (context.ContainerReadLock(Container))
            {
                foreach (DataReference inputMesh in context.Project.GetDataReferencesByType(Container, "FEMUserInputMesh"))
                {
                    if (inputMesh.Name == Name)
                    {
                        InputMesh.Set(inputMesh);
                        // Returning at once keeps the first match and leaves InputMesh set only
                        // once.
                        return;
                    }
                }
                foreach (DataReference inputMesh in context.Project.GetDataReferencesByType(Container, "FEMUpstreamInputMesh"))
                {
                    if (inputMesh.Name == Name)
                    {
                        InputMesh.Set(inputMesh);
                        return;
                    }
                }
                foreach (DataReference inputMesh in context.Project.GetDataReferencesByType(Container, "FEMUserInputMesh"))
                {
                    if (inputMesh.Name == Name)
                    {
                        InputMesh.Set(inputMesh);
                        return;
                    }
                }
            }
            // This runs only when no loop matched and the lock has already been released.
            throw new ArgumentException(Message.Format("InputMesh of name {0} not found in container {1}.", Name, Container.Name));
        }
    }
}
