// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's "Insert as
// Design Point").
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>A new design point under the next free number, starting from the active design point's values; the
    /// caller sets its own values afterwards.</summary>
    public static class CreateDesignPointCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, bool retained, bool exported)
        {
            DesignPointEntity active = DesignPointEntity.Active(context.Project);
            if (active.CurrentValues.Count == 0) active.ReadValues(context.Project);
            DataObjectContainer parameters = ParameterEntity.Parameters(context.Project);
            var names = new HashSet<string>(parameters.GetDataObjectsByType<DesignPointEntity>().Select(d => d.Name));
            int number = 1;
            while (names.Contains("DP" + number)) number++;
            var point = new DesignPointEntity("DP" + number, parameters) { Retained = retained, Exported = exported };
            point.CurrentValues = new Dictionary<DataReference, object>(active.CurrentValues);
            return point.GetDataReference();
        }
    }
}
