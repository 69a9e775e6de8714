/*
 * Wraps another bounds provider and passes its upper bound through unchanged, but reports no lower
 * limit, so the range is open below.
 */
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.GUI
{
    internal class UpperBoundProvider : IBoundsProvider
    {
        private readonly IBoundsProvider _boundsProvider;

        public UpperBoundProvider(IBoundsProvider boundsProvider)
        {
            _boundsProvider = boundsProvider;
        }

        public double GetLowerBound(bool convertedToUserUnits)
        {
            // The flag is ignored here, and double.MinValue, the most negative double, is returned
            // in either unit system.
            return double.MinValue;
        }

        public double GetUpperBound(bool convertedToUserUnits)
        {
            return _boundsProvider.GetUpperBound(convertedToUserUnits);
        }
    }
}
