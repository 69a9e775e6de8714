/*
 * Runs after a solution's sources change and marks the related simulation setup as no longer
 * setup-only. Argument validation accepts a missing container or only a simulation-solution
 * container. Execution first fails fast if the editor is busy for that container. It then resolves
 * the setup source container and its entity through a helper, honouring any cut-and-paste
 * remapping in SourceContainers. If both are found, it invokes the setup-only reset and waits for
 * it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using Melmedex.Utilities;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.Interfaces;

using Melmedex.JobManager;

using Melmedex.ProjectSchematic;

using Melmedex.ParameterManager;

using Melmedex.SolverManager;

namespace Melmedex.Simulation.Core.Commands {
    [Command("SolutionSourcesChanged",
            Namespace = "Mechanical",
            Exposure = ExposureLevel.eSolutionLikeCommand)]
    public class SolutionSourcesChanged : CommandHelper {

        ///<summary> The container that holds the source</summary>
        [Parameter(IsOptional = true)]
        public DataContainerReference Container = null;


        ///<summary> Effectively a Dictionary to remap sources in case of cut and paste</summary>
        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers = null;

        public override void ExecuteCommand(IFullContext context) {
            // Checked before any lookup, so a busy editor stops the command before any setup state
            // is touched.
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, this.Container);

            ContainerSourceHelper containerSources = new ContainerSourceHelper(context, this.Container, SourceContainers);
            // Resolves the upstream container of the simulation-setup type from Container, with
            // SourceContainers applied; a null result means no such source, and the command then
            // does nothing.
            DataContainerReference containerRef = containerSources.GetSourceContainer("Melmedex.Simulation.Core.Addin:SimulationSetup");

            if (containerRef != null) {
                DataSourceHelper dataSrcHelper = new DataSourceHelper(context);
                // The entity type comes from the setup container itself, so the lookup adapts to
                // whichever setup entity type that container reports.
                DataReference entityRef = containerSources.GetSourceEntity(dataSrcHelper.GetSimulationSetupEntityType(containerRef));
                if (entityRef != null) {
                    // Passing false clears the setup-only flag on the found setup entity, and the
                    // call blocks until the invocation finishes.
                    SetIsSetupOnlyInvoker.InvokeAndWait(context, entityRef, false);
                }
            }
        }

        public override void ValidateArguments(IFullContext context) {
            // A missing container is allowed here and passes validation without any type check.
            if (this.Container == null)
                return;

            string containerType = context.Project.GetContainerType(this.Container);
            // The comparison is exact and case-sensitive, so any container type other than a
            // simulation solution raises InvalidOperationException.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSolution")) {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
