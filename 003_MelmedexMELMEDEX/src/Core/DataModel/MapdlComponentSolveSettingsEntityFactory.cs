/*
 * Factory override that builds a HiddenPollingComponentSolveSettingsEntity for every entity name
 * and container it receives, so solve settings created through it are of that type.
 */
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.JobManager.Data;

namespace Melmedex.MELMEDEX.Core.DataModel
{
    public class MapdlComponentSolveSettingsEntityFactory: ComponentSolveSettingsEntityFactory
    {
        #region ComponentSolveSettingsEntityFactory Overrides

        public override ComponentSolveSettingsForAddinEntity Create(string entityName, DataObjectContainer container)
        {
            return new HiddenPollingComponentSolveSettingsEntity(entityName, container);
        }

        #endregion

    }
}
