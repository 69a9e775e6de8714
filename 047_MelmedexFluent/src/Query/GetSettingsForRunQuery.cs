/*
 * Computes the launcher settings a cell's solver should start with, returned as property edits
 * relative to the cell's own RunSettings. Only a solution cell that has
 * UseUpstreamLauncherSettings set receives edits. Even then, the only edits are Precision,
 * RunParallel and NumberOfProcessors, each one only where the setup's value differs. Every other
 * case yields an empty dictionary, not null.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Cortex;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Query
{
    /// <summary>The launcher settings to start a cell's solver with, as property edits of its FluentLauncherSettings: a solution that follows its setup takes the setup's; otherwise the cell's own stand (no edits). Null would mean the user cancelled the launcher.</summary>
    [Query("GetSettingsForRun", Namespace = "Fluent")]
    public class GetSettingsForRunQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public LauncherEditMode EditMode;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<Dictionary<string, object>> Settings;

        public void Execute(IQueryContext context)
        {
            Dictionary<string, object> edits = new Dictionary<string, object>();
            RunSettings own = Utilities.GetRunSettings(Container, context);
            // The null check comes first, so the flag is never read from a null object. A
            // non-solution cell skips inheritance even when its flag is set.
            if (own != null && own.UseUpstreamLauncherSettings && Utilities.IsFluentSolutionContainer(Container, context))
            {
                RunSettings setup = Utilities.GetRunSettings(Utilities.GetSetupContainer(context, Container), context);
                // A solution whose setup has no RunSettings keeps its own values, so no edits are
                // made.
                if (setup != null)
                {
                    // Example: own NumberOfProcessors is 4 and the setup's is 8, with the same
                    // precision and parallel flag; the edits then hold only NumberOfProcessors =
                    // 8.
                    if (setup.Precision != own.Precision) edits["Precision"] = setup.Precision;
                    if (setup.RunParallel != own.RunParallel) edits["RunParallel"] = setup.RunParallel;
                    if (setup.NumberOfProcessors != own.NumberOfProcessors) edits["NumberOfProcessors"] = setup.NumberOfProcessors;
                }
            }
            Output.SetIfNotNull(Settings, edits);
        }

        public static Dictionary<string, object> InvokeAndWait(IQueryContext context, DataContainerReference Container, LauncherEditMode EditMode)
        {
            GetSettingsForRunQuery query = new GetSettingsForRunQuery { Container = Container, EditMode = EditMode, Settings = new Output<Dictionary<string, object>>() };
            context.InvokeAsync(query).Wait();
            return query.Settings.Get();
        }
    }
}
