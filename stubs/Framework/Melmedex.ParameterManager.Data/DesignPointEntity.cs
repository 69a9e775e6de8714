// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    /// <summary>A design point: one set of input parameter values. The project starts with the base one, DP0.</summary>
    [DataEntity("DesignPoint")]
    public partial class DesignPointEntity : DataObject
    {
        public DesignPointEntity(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>The design point whose values the project shows: the one made active, else the base design point.</summary>
        public static DesignPointEntity Active(Project project)
        {
            DataObjectContainer parameters = ParameterEntity.Parameters(project);
            var points = parameters.GetDataObjectsByType<DesignPointEntity>();
            return points.FirstOrDefault(d => d.IsActive) ?? points.FirstOrDefault() ?? new DesignPointEntity("DP0", parameters);
        }
    }
}
