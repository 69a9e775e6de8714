/*
 * Defines an internal Mechanical command whose argument must be a SimulationEnhancedModel
 * container. ValidateArguments compares the container's type string with that exact name, and the
 * static Call helper builds the command and runs it through the inherited Execute.
 */
using Melmedex.Core.Commands;

using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
#pragma warning disable 1591

    [Melmedex.Core.Commands.CommandAttribute(
                "CleanEnhancedModel",
                Namespace = "Mechanical",
                Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal
                )]
    public partial class CleanEnhancedModel : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [ParameterAttribute]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        public override void ValidateArguments(IFullContext context)
        {
            string containerType = context.Project.GetContainerType(Container);

            // The comparison is exact and case-sensitive, so any other container type, including a
            // plain SimulationModel, is rejected.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel"))
            {
                throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        public static void Call(IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            // Call sets the Container field directly before Execute runs.
            CleanEnhancedModel cmd = new CleanEnhancedModel { Container = container };
            cmd.Execute(context);
        }


#pragma warning restore 1591
    }
}
