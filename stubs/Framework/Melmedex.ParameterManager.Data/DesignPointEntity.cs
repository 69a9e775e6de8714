// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Linq;

namespace Melmedex.ParameterManager.Data
{
    /// <summary>A design point. The stand-in has one, the current one ("DP 0"): its parameter values are the values of the parameters' properties.</summary>
    [DataEntity("DesignPoint")]
    public partial class DesignPointEntity : DataObject
    {
        public DesignPointEntity(string name, DataObjectContainer container) : base(name, container) { }

        public static DesignPointEntity Current(Project project)
        {
            DataObjectContainer parameters = ParameterEntity.Parameters(project);
            return parameters.GetDataObjectsByType<DesignPointEntity>().FirstOrDefault() ?? new DesignPointEntity("DP 0", parameters);
        }
    }
}
