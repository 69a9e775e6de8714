// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public partial class ComponentSolveSettingsEntityFactory
    {
        /// <summary>The solve settings under their usual entity name.</summary>
        public ComponentSolveSettingsForAddinEntity CreateWithDefaultEntityName(DataObjectContainer container)
        {
            return Create("ComponentSolveSettingsForAddin", container);
        }
    }
}
