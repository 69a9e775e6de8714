/*
 * SetProgress forwards the percentage and message to the subclass's internalProgress and returns
 * its result.
 */
namespace Melmedex.ACT.Core.Utilities
{
    public abstract class ProgressHelper
    {
        public abstract bool internalProgress(int pct, string message);

        public bool SetProgress(int pct, string message)
        {
            return internalProgress(pct, message);
        }
    }
}
