// Stand-in of the host charting library (see README): written from part 017's calls.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    /// <summary>A chart's legend, made with the chart: shown or not, and placed by its viewport.</summary>
    [DataEntity("Legend")]
    public class Legend : DataObject
    {
        public Legend(string name, DataObjectContainer container) : base(name, container)
        {
            Enabled = true;
            Viewport = new Viewport("Viewport", container).GetDataReference();
        }

        [Spec] public bool Enabled { get; set; }
        [Spec] public DataReference Viewport { get; set; }
    }
}
