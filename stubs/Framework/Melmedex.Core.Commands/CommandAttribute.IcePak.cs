// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Commands
{
    public partial class CommandAttribute
    {
        /// <summary>A command named after its class; one only the framework invokes is hidden.</summary>
        public CommandAttribute(CommandExposureLevel level)
        {
            if (level == CommandExposureLevel.OnlyForMelmedex) Exposure = ExposureLevel.Hidden;
        }
    }
}
