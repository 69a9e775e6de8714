// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public partial class ComponentSolveSettingsForAddinEntity
    {
        /// <summary>The settings of a component whose add-in solves it; isActive: whether they apply now.</summary>
        public ComponentSolveSettingsForAddinEntity(string name, DataObjectContainer container, bool isActive) : this(name, container)
        {
            IsActive = isActive;
        }

        public bool IsActive { get; set; }
    }
}
