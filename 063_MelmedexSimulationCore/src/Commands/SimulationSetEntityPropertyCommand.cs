using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Set the property value of a entity
    /// </summary>
    [DataEntityMethodForJournaling("", "DataEntity", "SimulationSetEntityProperty")]
    [Command("SimulationSetEntityPropertyCommand", Exposure = ExposureLevel.External, Namespace = "Mechanical")]
    public class SimulationSetEntityPropertyCommand : CommandHelper
    {
        /// <summary>
        /// The entity being modified
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Name of the property being updated
        /// </summary>
        [Parameter]
        public string Property;

        /// <summary>
        /// Value to set the property
        /// </summary>
        [Parameter]
        public object Value;

        /// <summary>
        /// Executes the command, using current arguments
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // Using string to handle Attribute conversions
            DataModelHelper.SetProperty<string>(context, Entity, Property, Value?.ToString());
        }

        /// <summary>
        /// Validates the specified context.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
