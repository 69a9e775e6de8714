// Stand-in of the host charting library (see README): the axis properties part 017 sets (its distribution and
// statistics charts).
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.Graphics.Data
{
    public partial class AxisContinuous
    {
        /// <summary>Whether grid lines are drawn from the axis.</summary>
        [Spec] public bool ShowGrid { get; set; } = true;
        /// <summary>The axis's title (an optimization criterion's history names its axes).</summary>
        [Spec] public string Label { get; set; }
        /// <summary>The colour behind the axis's title.</summary>
        [Spec] public Color TitleBackgroundColor { get; set; }
    }
}
