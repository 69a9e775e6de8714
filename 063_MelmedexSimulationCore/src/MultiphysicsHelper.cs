/*
 * Keeps a model's physics-type choice in step between the project data and a running mechanical
 * application, in both directions. Going out, each downstream simulation setup of a model has its
 * stored physics flags turned into a list of names. That list is sent to the application for the
 * setup's environment id inside a PhysicsValueChangeHelper scope. Coming in, given an environment
 * id and a set of physics names, the setup with the matching environment id has its physics object
 * reset and each named flag set true under a container write lock. The same name list also feeds
 * multiphysics branch creation.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.Commands;
using static Melmedex.Simulation.Core.Commands.SimulationEventHandlers;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core
{
    internal static class MultiphysicsHelper
    {
        /// <summary>
        /// Visits every downstream mechanical container of the model. Only containers of the
        /// simulation setup type that hold a PhysicsType reference are pushed to the application;
        /// all others are skipped without notice.
        /// </summary>
        internal static void UpdateAllMechanicalPhysicsForModel(IFullContext context, DataContainerReference modelRef)
        {
            var containers = ProjectHierarchyHelpers.GetDownstreamReferencingMechanicalContainers(context, modelRef);

            foreach (DataContainerReference containerRef in containers)
            {
                var containerType = context.Project.GetContainerType(containerRef);
                if (containerType != "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    continue;
                }

                // Only the first PhysicsType reference in a container is used. A null result means
                // the container has none, and it is skipped.
                var physicsTypeReference =
                    context.GetDataReferencesByType(containerRef, "PhysicsType").TryFirst();

                if (physicsTypeReference != null)
                {
                    UpdatePhysicsForMechanical(context, modelRef, physicsTypeReference);
                }
            }
        }

        /// <summary>
        /// A null argument, an unbindable physics object, no connection, a connection that is not
        /// running or no environment entity each end the method quietly. The caller gets no signal
        /// that nothing was sent.
        /// </summary>
        internal static void UpdatePhysicsForMechanical(IFullContext context, DataContainerReference modelRef,
            DataReference physicsType)
        {
            if (context == null || modelRef == null || physicsType == null)
            {
                return;
            }

            var physicsTypeObject = context.Project.TryBind<DynamicPhysicsTypeObject>(physicsType);
            if (physicsTypeObject == null)
            {
                return;
            }

            var connectionReference = context.GetDataReferencesByType(modelRef, "SimulationConnection").TryFirst();
            if (connectionReference == null)
            {
                return;
            }

            var connectionObject = Addin.GetSimulationConnectionObject(context, connectionReference);

            if (connectionObject == null)
            {
                return;
            }

            if (!connectionObject.IsRunning())
            {
                return;
            }

            var dataSourceHelper = new DataSourceHelper(context);
            var environmentRef = dataSourceHelper.GetEntity(physicsTypeObject.Container.ContainerReference,
                dataSourceHelper.GetSimulationSetupEntityType(physicsTypeObject.Container.ContainerReference), null);
            if (environmentRef == null)
            {
                return;
            }

            // The environment id tells the application which of its environments receives the new
            // physics list.
            var environmentId = DataModelHelper.GetProperty<int>(context, environmentRef, "EnvironmentId");
            var physicsTypeList = CreatePhysicsListFromPhysicsObject(context, physicsType);

            // The application call runs inside the helper's using scope, so the helper is disposed
            // right after the call. The helper is given the model reference, and its variable is
            // not read inside the block.
            using (var writeLockHelper = new PhysicsValueChangeHelper(context, modelRef))
            {
                connectionObject.MechanicalApplicationApi.ChangePhysicsType(environmentId, physicsTypeList);
            }
        }

        /// <summary>
        /// An envId of -1, a null collection or a null model makes this return at once; the context
        /// is not checked. Every setup whose environment id matches is updated, so two setups
        /// sharing one id would both receive the same flags.
        /// </summary>
        internal static void UpdateWorkbenchPhysicsForEnvironment(IFullContext context, DataContainerReference modelRef, int envId, IEnumerable<string> physicsCollection)
        {
            if (physicsCollection == null || envId == -1 || modelRef == null)
            {
                return;
            }

            var containers = ProjectHierarchyHelpers.GetDownstreamReferencingMechanicalContainers(context, modelRef);

            foreach (DataContainerReference containerRef in containers)
            {
                var containerType = context.Project.GetContainerType(containerRef);
                if (containerType != "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    continue;
                }

                var physicsTypeReference =
                    context.GetDataReferencesByType(containerRef, "PhysicsType").TryFirst();

                if (physicsTypeReference != null)
                {
                    var physicsTypeObject = context.Project.TryBind<DynamicPhysicsTypeObject>(physicsTypeReference);
                    if (physicsTypeObject == null)
                    {
                        continue;
                    }
                    var dataSourceHelper = new DataSourceHelper(context);
                    var environmentRef = dataSourceHelper.GetEntity(physicsTypeObject.Container.ContainerReference,
                        dataSourceHelper.GetSimulationSetupEntityType(physicsTypeObject.Container.ContainerReference),
                        null);
                    if (environmentRef == null)
                    {
                        continue;
                    }

                    var environmentId = DataModelHelper.GetProperty<int>(context, environmentRef, "EnvironmentId");
                    // For example, with envId 3, only a setup whose EnvironmentId property is 3
                    // reaches the update.
                    if (envId != environmentId)
                    {
                        continue;
                    }

                    UpdatePhysicsForWorkbench(context, physicsTypeReference, physicsCollection);
                }
            }
        }

        /// <summary>
        /// Does no null checks of its own. It returns whatever integer the application's
        /// CreateMultiphysicsBranch gives back for the new branch.
        /// </summary>
        internal static int CreateMultiphysicsBranch(IFullContext context, SimulationConnection connectionObject, string analysisType, string solverType, int modelId, DataReference physicsTypeReference)
        {
            var physicsTypeList = CreatePhysicsListFromPhysicsObject(context, physicsTypeReference);
            int result = connectionObject.MechanicalApplicationApi.CreateMultiphysicsBranch(analysisType, physicsTypeList, solverType, modelId);
            return result;
        }

        /// <summary>
        /// Rebinds the physics object, then calls Reset before setting the collection's flags true,
        /// all while holding the container's write lock.
        /// </summary>
        private static void UpdatePhysicsForWorkbench(IFullContext context, DataReference physicsTypeReference,
            IEnumerable<string> physicsCollection)
        {
            var physicsTypeObject = context.Project.TryBind<DynamicPhysicsTypeObject>(physicsTypeReference);
            if (physicsTypeObject == null)
            {
                return;
            }

            using (context.ContainerWriteLock(physicsTypeReference.Container))
            {
                physicsTypeObject.Reset();
                foreach (var physics in physicsCollection)
                {
                    // Any exception from SetProperty, such as one for a name the object does not
                    // accept, is replaced by an InvalidOperationException that names that physics.
                    // The original exception is not kept as an inner exception. Flags set earlier
                    // in the loop stay set.
                    try
                    {
                        physicsTypeObject.SetProperty(physics, true);
                    }
                    catch (Exception)
                    {
                        throw new InvalidOperationException(string.Format("Physics Type: {0}, is not a valid option.", physics));
                    }
                }
            }
        }

        /// <summary>
        /// Only the Structural and Acoustics flags become names, always in that order. Both true
        /// gives ["Structural", "Acoustics"]. Neither true gives an empty list, which callers still
        /// pass to the application.
        /// </summary>
        private static List<string> CreatePhysicsListFromPhysicsObject(IQueryContext context, DataReference physicsTypeReference)
        {
            var physicsTypeList = new List<string>();
            if (DataModelHelper.GetProperty<bool>(context, physicsTypeReference, "Structural"))
            {
                physicsTypeList.Add("Structural");
            }
            if (DataModelHelper.GetProperty<bool>(context, physicsTypeReference, "Acoustics"))
            {
                physicsTypeList.Add("Acoustics");
            }
            return physicsTypeList;
        }
    }
}
