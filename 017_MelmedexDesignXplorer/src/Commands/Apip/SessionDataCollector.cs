/*
 * Builds a dictionary of parameter and design point counts for the Apip service, and returns it
 * empty when the service says not to collect. Input parameters whose ExpressionType is Expression
 * are counted as derived inputs instead of plain inputs. Design points in the Failed or HasNaN
 * state are counted as failed.
 */
namespace Melmedex.DesignXplorer.Commands.Apip
{
    using Melmedex.Core.Commands;
    using Melmedex.ParameterManager;
    using Melmedex.ParameterManager.Data;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Apip;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class SessionDataCollector
    {
        public IDictionary<string, object> Collect(IQueryContext context)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            IApipService apipService = context.ApipService;
            // Returning here skips every query below, so callers must accept an empty dictionary.
            if (!apipService.ShouldCollectData)
            {
                return dictionary;
            }
            Melmedex.Core.DataModel.DataReferenceSet result = GetAllParametersByUsageQuery.InvokeAndWait(context, ParameterUsage.Input);
            int count = result.Count;
            int derivedInputCount = 0;
            foreach (Melmedex.Core.DataModel.DataReference parameter in result)
            {
                ExpressionType type;
                // Each parameter's ExpressionType is read under its own container's read lock.
                using (context.ContainerReadLock(parameter.Container))
                {
                    type = (ExpressionType) context.Project.GetProperty(parameter, "ExpressionType");
                }
                // Each expression-defined input moves from count to derivedInputCount; for
                // example, 5 inputs with 2 expressions give InputCount 3 and DerivedInputCount 2.
                if (type == ExpressionType.Expression)
                {
                    count--;
                    derivedInputCount++;
                }
            }
            dictionary.Add("Workbench.Parameters.InputCount", count);
            dictionary.Add("Workbench.Parameters.OutputCount", GetAllParametersByUsageQuery.InvokeAndWait(context, ParameterUsage.Output).Count);
            dictionary.Add("Workbench.Parameters.DerivedInputCount", derivedInputCount);
            // DerivedOutputCount is the count of parameters with DesignPoint usage, not Output
            // usage.
            dictionary.Add("Workbench.Parameters.DerivedOutputCount", GetAllParametersByUsageQuery.InvokeAndWait(context, ParameterUsage.DesignPoint).Count);
            DesignPointState state;
            Melmedex.Core.DataModel.DataReferenceSet set = GetAllDesignPointsQuery.InvokeAndWait(context);
            dictionary.Add("Workbench.Parameters.DesignPointCount", set.Count);
            int failedDesignPointCount = 0;
            foreach (Melmedex.Core.DataModel.DataReference designPoint in set)
            {
                state = (DesignPointState) Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, designPoint, "StateOfParameters");
                if ((state == DesignPointState.Failed) || (state == DesignPointState.HasNaN))
                {
                    failedDesignPointCount++;
                }
            }
            dictionary.Add("Workbench.Parameters.FailedDesignPointCount", failedDesignPointCount);
            // When the preference is off, the key is left out rather than set to false.
            if ((bool) Singleton<PreferencesHelper>.Instance.GetDXPreference("DX_ShowAdvancedOptions"))
            {
                dictionary.Add(DataKeys.PreferenceShowAdvancedOptions, true);
            }
            dictionary.Add("Workbench.Parameters.DesignPoint.Update.Setting", Melmedex.ProjectSchematic.Data.DesignPointSolveSettingsEntity.GetUpdateMethod(context));
            return dictionary;
        }
    }
}
