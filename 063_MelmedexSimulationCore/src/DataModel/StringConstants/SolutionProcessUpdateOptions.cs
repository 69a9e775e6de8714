/*
 * Three display labels for solution process update options, matched as exact text including
 * spaces.
 */
namespace Melmedex.Simulation.Core.DataModel.StringConstants
{
    public class SolutionProcessUpdateOptions
    {
        public const string UseApplicationDefault = "Use application default";
        public const string SubmitToRemoteSolveManager = "Submit to Remote Solve Manager";
        public const string SubmitToPortal = "Submit to Portal";
    }
}
