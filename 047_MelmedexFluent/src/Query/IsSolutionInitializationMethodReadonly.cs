/*
 * Answers whether a solution cell's initialization method is locked, which holds exactly when its
 * solution data names an initial data file. Unlike SolutionHasInitialData, this does not require
 * the file to exist on disk.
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
    /// <summary>The solution's initialization method may not be changed while the solution starts from initial data of its own.</summary>
    [Query("IsSolutionInitializationMethodReadonly", Namespace = "Fluent")]
    public class IsSolutionInitializationMethodReadonly : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<bool> IsReadonly;

        public void Execute(IQueryContext context)
        {
            SolutionData solution = Utilities.GetFluentSolutionObject(Container, context);
            // A cell without solution data reads as not read-only. A recorded path to a deleted
            // file still reads as read-only.
            Output.SetIfNotNull(IsReadonly, solution != null && !string.IsNullOrEmpty(solution.InitialDataFile));
        }

        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            IsSolutionInitializationMethodReadonly query = new IsSolutionInitializationMethodReadonly { Container = Container, IsReadonly = new Output<bool>() };
            context.InvokeAsync(query).Wait();
            return query.IsReadonly.Get();
        }
    }
}
