using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Takes the duplicate type the Simulation add-in has set for the duplicate it runs (Meshing.SetNewDuplicateType,
    /// as this add-in tells the Simulation add-in its own).
    /// </summary>
    [Command("SetNewDuplicateType", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class SetNewDuplicateType : CommandHelper
    {
        [Parameter]
        public int DuplicateType;

        public override void ExecuteCommand(IFullContext context)
        {
            Addin.StaticHelper._DuplicateType = (DuplicateType)DuplicateType;
        }

        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
