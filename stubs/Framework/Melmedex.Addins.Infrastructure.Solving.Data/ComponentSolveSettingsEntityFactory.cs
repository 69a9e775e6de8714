// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    /// <summary>Creates the solve settings entity of a component's container.</summary>
    public partial class ComponentSolveSettingsEntityFactory
    {
        public virtual ComponentSolveSettingsForAddinEntity Create(string entityName, DataObjectContainer container)
        {
            return new ComponentSolveSettingsForAddinEntity(entityName, container);
        }
    }
}
