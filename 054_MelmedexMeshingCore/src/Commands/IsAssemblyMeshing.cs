/*
 * Workbench command that reports whether a SimulationModel container's mesh was produced by
 * assembly meshing. An imported mesh answers false at once. Otherwise the command reads the
 * container's SimulationConnection. If an assembly mesh cache exists, the simulation is started
 * only when the meshing system is independent and not running. Without a cache, the simulation is
 * always started before the connection is asked. A missing MechanicalModel entity gives false, and
 * a connection that still has no API after starting raises a user-facing error.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.DataModel;
using System;
using System.CodeDom.Compiler;


namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Determine if the mesh is created from an assembly meshing algorithm
    /// </summary>
    [Command("IsAssemblyMeshing", Namespace="Meshing", Exposure=ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", "IsAssemblyMeshing")]
    public class IsAssemblyMeshing : CommandHelper
    {
        #region Public Parameters

        /// <summary>
        /// The system's container object
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Returns true if the mesh was generated from an assembly meshing algorithm
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> IsAssemblyMeshingUsedInMeshing;
        #endregion Public Parameters
        #region Logic

        /// <param name="context">The given context, with methods to work with Melmedex Workbench</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // Imported meshes are not generated by any meshing algorithm here, so they are
            // reported as non-assembly before any connection lookup.
            if (Addin.IsItAnImportedMesh(Container, context))
            {
                Output.SetIfNotNull(IsAssemblyMeshingUsedInMeshing, false);
                return;
            }

            DataSourceHelper dataSource = new DataSourceHelper(context);

            DataReference conDataRef = dataSource.GetEntity(Container, "SimulationConnection");
            SimulationConnection simCon = Addin.GetSimulationConnectionObject(context, conDataRef);
            // With a cache present, the answer can often come from the connection as it stands,
            // without starting anything.
            if (simCon.GetAssemblyMeshCacheExists())
            {
                // Only an independent system that is stopped gets started. In every other case,
                // including a running one, the connection is queried directly.
                if (simCon.isMeshingSystemIndependent() && !(simCon.IsRunning()))
                {
                    // Startup needs the MechanicalModel entity. Without it, false is returned
                    // instead of attempting to start.
                    DataReference resultRef = dataSource.GetEntity(Container, "MechanicalModel");
                    if (resultRef == null)
                    {
                        Output.SetIfNotNull(IsAssemblyMeshingUsedInMeshing, false);
                        return;
                    }
                    // The simulation is started on the MechanicalModel entity's own container, not
                    // on Container itself.
                    ExternalProcessHandlers.StartAndInitializeSimulation(context, resultRef.Container, true, true);
                    // A null API after startup means the connection failed, and this is reported
                    // to the user as an error.
                    if (simCon.MeshingApplicationApi == null)
                        throw new AddinUserException(Message.Format("No connection to Meshing established!", new object[0]));
                }
                Output.SetIfNotNull(IsAssemblyMeshingUsedInMeshing, simCon.IsAssemblyMeshing());
            }
            else
            {
                // Without a cache, the application is started every time, whatever its running
                // state, before it is asked.
                DataReference resultRef = dataSource.GetEntity(Container, "MechanicalModel");
                if (resultRef == null)
                {
                    Output.SetIfNotNull(IsAssemblyMeshingUsedInMeshing, false);
                    return;
                }
                // This is the same startup as in the cached branch, with the same flags and the
                // same MechanicalModel container.
                ExternalProcessHandlers.StartAndInitializeSimulation(context, resultRef.Container, true, true);
                if (simCon.MeshingApplicationApi == null)
                    throw new AddinUserException(Message.Format("No connection to Meshing established!", new object[0]));
                // The result reflects what the freshly started meshing application reports.
                Output.SetIfNotNull(IsAssemblyMeshingUsedInMeshing, simCon.IsAssemblyMeshing());
            }
            
        }

        /// <param name="context">The given context, with methods to work with Melmedex Workbench</param>
        public override void ValidateArguments(IFullContext context)
        {
            string type = context.Project.GetContainerType(Container);
            // This is the same exact type check as in GetParametersCount.
            if (!type.Equals("Melmedex.Meshing.Core.Addin:SimulationModel"))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type.", new object[0]));
        }
        #endregion Logic
    }
}
