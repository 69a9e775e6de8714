/*
 * Exposes an externally callable command that marks a project data container as updated. Argument
 * validation rejects containers whose type name lacks the simulation add-in prefix, and execution
 * then looks the container up and signals its update.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;



namespace Melmedex.Simulation.Core.Commands
{
    [Command("UpdateState", Namespace = "Mechanical", Exposure=ExposureLevel.ExternalAccess)]
    public class UpdateState : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Reference to the container that both methods resolve through the project.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        
        public override void ExecuteCommand(IFullContext context)
        {
            // Lookup passes the simulation add-in key along with the reference; a null result
            // means nothing is signalled.
            IDataContainer ic = (IDataContainer)context.Project.GetContainerObject(Container, Melmedex.Simulation.Core.DataModel.StringConstants.SimulationStringConstants.szMagicKey);
            if (ic != null)
            {
                var dc = ic as DataObjectContainer;
                dc.SignalUpdated();
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);
            // Prefix match on the type name, so any type under that namespace passes.
            if (!containerType.StartsWith("Melmedex.Simulation.Core.Addin"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }

        }
    }
}
