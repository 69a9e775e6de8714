// Stand-in of the host charting library (see README): a surface of a 3D chart, written from part 017's calls.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    /// <summary>A variable of a 3D chart: the data variables that give its x, y and z values, and how it is drawn.</summary>
    [DataEntity("VariableXYZ")]
    public partial class VariableXYZ : VariableBase
    {
        public VariableXYZ(string name, DataObjectContainer container) : base(name, container) { }

        [Spec] public DataReference XVariable { get; set; }
        [Spec] public DataReference YVariable { get; set; }
        [Spec] public DataReference ZVariable { get; set; }
        public VariableBase.VariableStyle StyleType { get; set; }

        /// <summary>The surface's name in the legend, whether it is shown and whether the legend lists it.</summary>
        [Spec] public string Label { get { return DisplayText; } set { DisplayText = value; } }
        [Spec] public bool Enabled { get; set; } = true;
        [Spec] public bool IsIncludedInLegend { get; set; } = true;
    }
}
