/*
 * Exposes a journaled session command that passes the chosen container and new cell id to
 * CellUIDisplayHelper.ChangeCellIdInWB1 and reports that helper's boolean. ValidateArguments first
 * rejects containers whose type lies outside the simulation add-in.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core.Commands
{
    [SessionCommand("ChangeCellId", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Journal, Namespace = "Mechanical")]
    public class ChangeCellId : global::Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [Parameter]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [Parameter]
        public string CellId;

        [Parameter]
        public Output<bool> Success;

        public override void ExecuteCommand(IFullContext context)
        {
            // The helper's boolean is the command's only reported outcome; nothing is thrown here
            // when the change does not happen.
            bool result = CellUIDisplayHelper.ChangeCellIdInWB1(context, Container, CellId);
            Output.SetIfNotNull(Success, result);
        }

        public override void ValidateArguments(IFullContext context)
        {
            var type = context.Project.GetContainerType(Container);
            // This is a prefix match, so any add-in type passes, for example
            // "Melmedex.Simulation.Core.Addin:SimulationModel".
            if (!type.StartsWith("Melmedex.Simulation.Core.Addin"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
