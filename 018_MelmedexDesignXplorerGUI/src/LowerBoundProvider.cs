/*
 * Wraps another bounds provider and passes its lower bound through unchanged, but reports no upper
 * limit, so the range is open above.
 */
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    internal class LowerBoundProvider : IBoundsProvider
    {
        private readonly IBoundsProvider _boundsProvider;

        public LowerBoundProvider(IBoundsProvider boundsProvider)
        {
            _boundsProvider = boundsProvider;
        }

        public double GetLowerBound(bool convertedToUserUnits)
        {
            return _boundsProvider.GetLowerBound(convertedToUserUnits);
        }

        public double GetUpperBound(bool convertedToUserUnits)
        {
            // The flag is ignored here, and the largest double is returned in either unit system.
            return double.MaxValue;
        }
    }
}
