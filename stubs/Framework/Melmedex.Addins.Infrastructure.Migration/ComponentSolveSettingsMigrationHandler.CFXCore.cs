// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Addins.Infrastructure.Migration
{
    public partial class ComponentSolveSettingsMigrationHandler
    {
        /// <summary>The factory that makes the solve settings entity.</summary>
        protected ComponentSolveSettingsEntityFactory ComponentSolveSettingsFactory { get { return Factory; } }
    }
}
