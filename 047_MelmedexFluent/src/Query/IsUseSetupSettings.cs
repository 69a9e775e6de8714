/*
 * Reports the UseUpstreamLauncherSettings flag of a cell's RunSettings, the same flag
 * GetSettingsForRunQuery checks before it copies the setup's values. A cell without RunSettings
 * reads as false.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Query
{
    /// <summary>Whether a solution cell launches the solver with its setup's launcher settings.</summary>
    [Query("IsUseSetupSettings", Namespace = "Fluent")]
    public class IsUseSetupSettings : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> UseSetupSettings;

        public void Execute(IQueryContext context)
        {
            RunSettings settings = Utilities.GetRunSettings(Container, context);
            // The flag is returned for any kind of cell. GetSettingsForRunQuery also requires a
            // solution cell, so true here does not guarantee that query produces edits.
            Output.SetIfNotNull(UseSetupSettings, settings != null && settings.UseUpstreamLauncherSettings);
        }

        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            IsUseSetupSettings query = new IsUseSetupSettings { Container = Container, UseSetupSettings = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.UseSetupSettings.Get();
        }
    }
}
