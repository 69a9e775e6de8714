using Melmedex.ACT.Core.Callbacks;

namespace Melmedex.ACT.Core.SimData
{
    public partial class SimProperty
    {
        /// <summary>
        /// Sets the callback that decides whether the property is shown; null shows it whenever
        /// Visible is set.
        /// </summary>
        public void SetVisibleOn(IsVisible callback)
        {
            IsVisibleCallback = callback;
        }
    }
}
