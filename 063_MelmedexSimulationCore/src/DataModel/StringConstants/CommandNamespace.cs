/*
 * One namespace string, "Mechanical", also held by EventTopics.Simulation and
 * StaticStrings.Mechanical.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class CommandNamespace
    {
        public const string CoreCommandNamespace = "Mechanical";
    }
}
