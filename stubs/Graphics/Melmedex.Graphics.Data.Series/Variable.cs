// Stand-in of the host charting library (see README): a series of one data variable (bars, pie slices), written from
// part 017's calls. Its own namespace, so that it does not hide the engineering data Variable in the parts that
// import both.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data.Series
{
    /// <summary>A series of a chart that takes its values from one data variable.</summary>
    [DataEntity("Variable")]
    public partial class Variable : VariableBase
    {
        public Variable(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>The data variable the series shows.</summary>
        [Spec] public DataReference Data { get; set; }
        public VariableBase.VariableStyle StyleType { get; set; }
    }
}
