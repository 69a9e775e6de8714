// Stand-in of the host's optimizer library (see README): the result of a check of a curve fit, as the Engineering
// Data GUI (031) reads it.
namespace Melmedex.Utilities.DynamicHFSS
{
    public class NOptimizerReturn
    {
        public bool Success;
        public OptimizerErrors.outputResult errorCode;
    }

    public static class OptimizerErrors
    {
        public enum outputResult { SOLVED, NOT_SOLVED }
    }
}
