/*
 * A journaled Mechanical command for a SimulationModel container, which saves the simulation
 * database and closes the simulation editor through ExternalProcessHandlers. Argument validation
 * rejects any Model whose container type differs from the SimulationModel type string.
 */
using Melmedex.Core.ProgressMonitoring;
using System;
using System.ComponentModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.Commands
{
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", @"ReleaseLicense")]
    [Command("ReleaseLicense", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.NinjaCommand, Namespace="Mechanical")]
    public class ReleaseLicense : CommandHelper
    {
        /// <summary>
        /// Model container of the mechanical system
        /// </summary>
        [Parameter]
        public DataContainerReference Model;

        #region Methods of ReleaseLicense for Mechanical

        /// <summary>
        /// Release License for Mechanical system
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // The whole command is this single call, and it uses the container given in Model.
            ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, Model);
        }
        #endregion

        #region Methods of ReleaseLicense for Mechanical

        /// <summary>
        /// Check of the parameter Arguments is valid
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Model);
            // Equals here is an exact, case-sensitive match against the SimulationModel type
            // string that also appears in the journaling attribute.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #endregion
    }
}
