/*
 * Can remove a model coupling for a simulation model container. It finds the system that owns
 * Container, then looks inside that system for a container of the SimulationModel type. If
 * ShouldDeleteCouplingConnection is set and such a container exists, it runs the
 * container-coupling delete command between CouplingClientContainer and that container.
 * ValidateArguments accepts only a Container whose type is SimulationModel.
 */
using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("ReleaseModelCouplingConnection", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "ReleaseCouplingConnection")]
    public class ReleaseModelCouplingConnection : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public DataContainerReference CouplingClientContainer;

        /// <summary>
        /// When this is false, ExecuteCommand only does the two lookups and changes nothing.
        /// </summary>
        [Parameter]
        public bool ShouldDeleteCouplingConnection;

        public override void ExecuteCommand(IFullContext context)
        {
            var systemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
            // The search is by container type within the owning system. A null result means that
            // system has no SimulationModel container, and no delete runs.
            var otherSystemReference = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationModel", context, systemReference);
            
            if (ShouldDeleteCouplingConnection && otherSystemReference!=null)
            {
                // The coupling deleted is the one between CouplingClientContainer and the
                // container found by the lookup, which is passed rather than Container itself.
                DeleteContainerCouplingCommand.InvokeAndWait(context, CouplingClientContainer, otherSystemReference);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            // Uses the same exact type-string match as the readiness command, so an empty or
            // differently typed container reference fails before any system lookup.
            if (context.Project.GetContainerType(Container) != "Melmedex.Simulation.Core.Addin:SimulationModel")
            {
                throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("The Container parameter must be of type {0}.  It is of type {1}", "Melmedex.Simulation.Core.Addin:SimulationModel", context.Project.GetContainerType(Container)));
            }
        }
    }
}
