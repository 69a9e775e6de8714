/*
 * Tells whether a solution cell starts from initial data of its own. That requires solution data,
 * a non-empty InitialDataFile, and that file existing on disk.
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
    /// <summary>Whether a solution cell starts from a data file of its own.</summary>
    [Query("SolutionHasInitialData", Namespace = "Fluent")]
    public class SolutionHasInitialData : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> HasInitialData;

        public void Execute(IQueryContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            // The order of the && checks matters: the null and empty checks stop evaluation before
            // File.Exists is called. A path to a deleted file gives false here but true from
            // IsSolutionInitializationMethodReadonly.
            Output.SetIfNotNull(HasInitialData, solution != null && !string.IsNullOrEmpty(solution.InitialDataFile) && File.Exists(solution.InitialDataFile));
        }

        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            SolutionHasInitialData query = new SolutionHasInitialData { Container = Container, HasInitialData = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.HasInitialData.Get();
        }
    }
}
