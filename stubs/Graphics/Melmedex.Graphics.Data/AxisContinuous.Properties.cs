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
        /// <summary>The colour behind the axis's title.</summary>
        [Spec] public Color TitleBackgroundColor { get; set; }
        /// <summary>The axis's title (the caption it is made with).</summary>
        [Spec] public string Label { get { return DisplayText; } set { DisplayText = value; } }
        /// <summary>Whether the axis is in use (a response chart's 3D axes: an input swept along it).</summary>
        [Spec] public bool Usability { get; set; } = true;
    }
}
