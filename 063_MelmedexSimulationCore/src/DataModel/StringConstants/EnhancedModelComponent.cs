/*
 * Identifiers for the enhanced model component. InputType holds the same text as
 * ACPDataTypes.EnhancedModelData, and the template id and template name are one identical string.
 */
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class EnhancedModelComponent
    {
        public const string ComponentCaption = "Section Data";
        public const string ComponentTemplateId = "SimulationEnhancedModelCellTemplate";
        public const string ComponentTemplateName = "SimulationEnhancedModelCellTemplate";
        public const string InputType = "EnhancedModelData";
        public const string OutputType = "EnhancedMechanicalModel";

        public const string ContainerConnections = "EnhancedModelContainerConnections";
    }
}
