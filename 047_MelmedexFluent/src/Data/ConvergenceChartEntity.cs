using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Fluent.Data
{
    /// <summary>A convergence chart of a Fluent solution cell: its axes and the variables it plots.</summary>
    [DataEntity(EntityName)]
    public class ConvergenceChartEntity : DataObject
    {
        public const string EntityName = "ConvergenceChart";

        public ConvergenceChartEntity(DataObjectContainer container) : base(EntityName, container)
        {
        }
    }
}
