// Stand-in of the host charting library (see README): the charting data model, written from the EngineeringData chart generators.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    /// <summary>A chart: its title and the curves (variables) it shows.</summary>
    [DataEntity("Chart")]
    public partial class ChartBase : DataObject
    {
        public ChartBase(string name, DataObjectContainer container) : base(name, container) { }

        [Spec] public string Title { get; set; }

        /// <summary>False for charts that are rebuilt from their data and not saved with the project.</summary>
        [Spec] public bool IsPersistent { get; set; }

        /// <summary>The curves of the chart (a property of the chart: 017 reads it among a chart's properties to duplicate it; saved with the project).</summary>
        [Spec] public List<DataReference> Variables { get; private set; } = new List<DataReference>();
    }
}
